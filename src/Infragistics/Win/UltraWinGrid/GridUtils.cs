/*
 * Static helpers used across the grid: argument validation, appearance resolution, tooltip setup,
 * hot-tracking tests, layout flattening, focus and cursor handling, and small string, list and
 * array utilities. The appearance resolvers write values into an AppearanceData and clear the
 * matching request flags, so a resolution step run afterwards sees only the flags still left.
 * Tooltip setup either creates or reuses a fixed-text item, or attaches one lazily created shared
 * item that shows a text element's own truncated text. GetFlattenedLayoutManager walks nested
 * groups recursively and wraps each leaf constraint so its origin is shifted by the enclosing
 * groups. The focus and cursor helpers fall back to native calls when the managed call throws a
 * SecurityException.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using Infragistics.Win;
using Infragistics.Win.Layout;
using System.Text;
using System.Globalization;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinGrid
{
	internal class GridUtils
	{
        internal const AppearancePropFlags ImageProperties              = AppearancePropFlags.Image | 
                                                                          AppearancePropFlags.ImageBackground | 
                                                                          AppearancePropFlags.ImageBackgroundDisabled;

        internal const AppearancePropFlags ImageBackgroundProps         = AppearancePropFlags.ImageBackground | 
                                                                          AppearancePropFlags.ImageBackgroundDisabled;

        internal const AppearancePropFlags CommonBypassProps            = AppearancePropFlags.BackColor |
                                                                          AppearancePropFlags.ForeColor |
                                                                          AppearancePropFlags.ImageBackground |
                                                                          AppearancePropFlags.ImageBackgroundDisabled;
        
        
        #region Constructor
		/// <summary>
		/// Private and empty so the class is never instantiated; every member is static or a nested
		/// type.
		/// </summary>
		private GridUtils()
		{
		}
		#endregion // Constructor

		#region Appearance holders

		/// <summary>
		/// The holder of one of a grid object's appearances: created on first use with its changes going to
		/// <paramref name="handler"/>, and on the appearances of <paramref name="layout"/> once the object has a layout.
		/// </summary>
		internal static AppearanceHolder GetAppearanceHolder( ref AppearanceHolder holder, SubObjectPropChangeEventHandler handler, UltraGridLayout layout )
		{
			// The holder is created once and the handler is attached only then, so calling this
			// accessor repeatedly never subscribes the same handler twice.
			if ( null == holder )
			{
				holder = new AppearanceHolder( );
				holder.SubObjectPropChanged += handler;
			}

			// The collection is reassigned on every call that passes a layout. A holder made
			// before the object joined a layout picks up the layout's appearances on a later call,
			// and a null layout leaves the current collection as it is.
			if ( null != layout )
				holder.Collection = layout.Appearances;

			return holder;
		}

		/// <summary>
		/// Whether the holder exists and holds an appearance.
		/// </summary>
		internal static bool HasAppearance( AppearanceHolder holder )
		{
			return null != holder && holder.HasAppearance;
		}

		#endregion // Appearance holders

		#region Validation

		/// <summary>
		/// Looks up FlagsAttribute, including inherited attributes, and reports whether the enum
		/// type carries it.
		/// </summary>
		private static bool IsEnumFlags( Type enumType)
		{
			object [] aFlags = enumType.GetCustomAttributes(typeof(FlagsAttribute), true);

			return null != aFlags && aFlags.Length > 0;
		}
		/// <summary>
		/// For an enum marked with FlagsAttribute the IsDefined test is bypassed entirely, so any
		/// combined or undefined value passes. For other enums, a value outside the declared
		/// members throws InvalidEnumArgumentException that names the enum type as the argument.
		/// </summary>
		internal static void ValidateEnum( Type enumType, object enumVal)
		{
			if ( ! Enum.IsDefined( enumType, enumVal) &&
				! IsEnumFlags( enumType) )
				throw new InvalidEnumArgumentException( enumType.Name, (int)enumVal, enumType);
		}

		/// <summary>
		/// Same rule as the overload above, but the exception reports argumentName instead of the
		/// enum type's name.
		/// </summary>
		internal static void ValidateEnum( string argumentName, Type enumType, object enumVal)
		{
			if ( ! Enum.IsDefined( enumType, enumVal) &&
				! IsEnumFlags( enumType) )
				throw new InvalidEnumArgumentException( argumentName, (int)enumVal, enumType);
		}		

		/// <summary>
		/// Throws ArgumentNullException carrying paramName when val is null; otherwise does
		/// nothing.
		/// </summary>
		internal static void ValidateNull( string paramName, object val)
		{
			if ( null == val)
				throw new ArgumentNullException( paramName);
		}
		/// <summary>
		/// Variant with no argument name, as used by the enumerator constructors below.
		/// </summary>
		internal static void ValidateNull( object val)
		{
			if ( null == val)
				throw new ArgumentNullException();
		}

		#endregion // Validation

		#region IsPointInGroupByBox

		/// <summary>
		/// A hidden group-by box returns false before any hit test is made. Otherwise the element
		/// under the point is found from the layout's main element, and the point counts as inside
		/// when that element has a GroupByBoxUIElement ancestor.
		/// </summary>
		internal static bool IsPointInGroupByBox( UltraGridBase grid, Point pointInControlCoords )
		{
			if ( grid.DisplayLayout.GroupByBox.HiddenResolved )
				return false;

			UIElement elemAtPoint = grid.DisplayLayout.UIElementInternal.ElementFromPoint( pointInControlCoords );
			if ( null == elemAtPoint )
				return false;

			elemAtPoint = elemAtPoint.GetAncestor( typeof( GroupByBoxUIElement ) );
			return null != elemAtPoint;
		}

		#endregion // IsPointInGroupByBox

		#region IsControlKeyDown

		internal static bool IsControlKeyDown
		{
			// Masks the live modifier state so that other modifiers held at the same time, such as
			// Shift, don't affect the result.
			get { return Keys.Control == (Control.ModifierKeys & Keys.Control); }
		}
		#endregion // IsControlKeyDown

		#region CharacterCasing conversion

		/// <summary>
		/// Lower and Upper map directly, and every other Case value, including Unchanged, becomes
		/// Normal. CharacterCasingToCase maps the three values back, so a round trip keeps all
		/// three.
		/// </summary>
		internal static CharacterCasing CaseToCharacterCasing( Case textCase )
		{
			switch ( textCase )
			{
				case Case.Lower:
					return CharacterCasing.Lower;

				case Case.Upper:
					return CharacterCasing.Upper;

				default:
					return CharacterCasing.Normal;
			}
		}

		internal static Case CharacterCasingToCase( CharacterCasing characterCasing )
		{
			switch ( characterCasing )
			{
				case CharacterCasing.Upper:
					return Case.Upper;;

				case CharacterCasing.Lower:
					return Case.Lower;

				default:
					return Case.Unchanged;
			}
		}
		#endregion // CharacterCasing conversion

		#region GetNearestDataRow

		/// <summary>
		/// Walks scroll positions one step at a time from the given row, backwards when prev is
		/// true. It skips rows that are not data rows and returns the first data row found, or null
		/// once GetRowAtScrollPos returns null. A null row, a row without a layout, or a negative
		/// scroll position returns null at once.
		/// </summary>
		internal static UltraGridRow GetNearestDataRow( UltraGridRow row, bool prev )
		{
			if ( null == row )
				return null;

			UltraGridLayout layout = row.Layout;
			int nScrollPos = row.ScrollPosition;

			if ( 0 > nScrollPos || null == layout )
				return null;

			UltraGridRow templateRow;

			do
			{
				// The pre-increment or pre-decrement happens before the first lookup, so the
				// starting row itself is never returned. For example, from scroll position 5 with
				// prev false, positions 6, 7 and onwards are tried until a data row or null
				// appears.
				templateRow = layout.GetRowAtScrollPos( prev ? --nScrollPos : ++nScrollPos);
			}
			while ( null != templateRow && ! templateRow.IsDataRow );

			return templateRow;
		}
		#endregion // GetNearestDataRow

		/// <summary>
		/// Exchanges two elements in place. i and j must be valid indexes, and equal indexes leave
		/// the array unchanged.
		/// </summary>
		internal static void Swap( object[] arr, int i, int j )
		{
			object o = arr[ i ];
			arr[ i ] = arr[ j ];
			arr[ j ] = o;
		}

		internal static void Swap( long[] arr, int i, int j )
		{
			long o = arr[ i ];
			arr[ i ] = arr[ j ];
			arr[ j ] = o;
		}

		#region IsObjectOfType

		// determine if an object is of the same type or assignable from the specified type
		//
		internal static bool IsObjectOfType( object obj, Type type )
		{
			// A null object has no runtime type, so it never counts as being of any type.
			if (obj != null)
				return IsObjectOfType(obj.GetType(), type);
			else
				return false;
		}

		// determine if an object type is the same type or assignable from the specified type
		//
		internal static bool IsObjectOfType( Type objectType, Type typeToCheck )
		{
			// IsAssignableFrom also covers the equal case; the equality test answers that case
			// directly. Base classes and interfaces count, so a Button tested against Control
			// yields true.
			return objectType == typeToCheck || typeToCheck.IsAssignableFrom(objectType);
		}

		/// <summary>
		/// Never instantiated, because its constructor is private. It exists only so the helper
		/// below runs inside a UIElement subclass, where name lookup for the unqualified
		/// ExtractExistingElement call searches UIElement's members before the enclosing GridUtils.
		/// </summary>
		private class DummyUIElement : UIElement
		{
			private DummyUIElement( )
			{
			}
			internal static object ExtractExistingElementHelper(IList list, System.Type type, bool removeExtractedElement)
			{
				return ExtractExistingElement(list, type, removeExtractedElement);
			}
		}

		/// <summary>
		/// Entry point for grid code outside the UIElement hierarchy; list, type and
		/// removeExtractedElement are passed through unchanged.
		/// </summary>
		internal static object ExtractExistingElement(IList list, System.Type type, bool removeExtractedElement)
		{
			return DummyUIElement.ExtractExistingElementHelper(list, type, removeExtractedElement);
		}

		#endregion // IsObjectOfType

		/// <summary>
		/// Only the four back-color flags are in the mask, so only those are set, all to
		/// Color.Transparent, and then cleared from flags. The empty fore and border colors passed
		/// along are never applied, because their flags fall outside the mask.
		/// </summary>
		internal static void ResolveBackColorsToTransparent(
			ref AppearanceData appData,
			ref AppearancePropFlags flags)
		{

			Color emptyColor = Color.Empty;
			Color transparentColor = Color.Transparent;

			ResolveColors(ref appData, ref flags,
				AppearancePropFlags.BackColor | AppearancePropFlags.BackColorDisabled | AppearancePropFlags.BackColor2 | AppearancePropFlags.BackColorDisabled2,
				transparentColor,
				transparentColor,
				transparentColor,
				transparentColor,
				emptyColor,
				emptyColor,
				emptyColor,
				emptyColor);
		}

		/// <summary>
		/// Assigns the given colors to appData for each requested flag that is also in
		/// onlyResolveTheseProps, then clears those flags from requestedPropFlags. For example, a
		/// request of BackColor|ForeColor|Image with mask BackColor|BorderColor sets only BackColor
		/// and leaves ForeColor|Image requested.
		/// </summary>
		internal static void ResolveColors(
			ref AppearanceData appData, 
			ref AppearancePropFlags requestedPropFlags, 
			AppearancePropFlags onlyResolveTheseProps, 
			Color backColor, 
			Color backColor2, 
			Color backColorDisabled, 
			Color backColorDisabled2, 
			Color foreColor,
            Color foreColorDisabled,
            Color borderColor, 
			Color borderColor3DBase)
		{
			// Only flags that are both requested and allowed are considered. Each block below
			// tests one flag, writes its color, and removes the flag with XOR, which turns the bit
			// off because the test has just shown it is set.
			AppearancePropFlags	propFlagsResolved = requestedPropFlags & onlyResolveTheseProps;

			if ( 0 != ( propFlagsResolved & AppearancePropFlags.BackColor ) )
			{
				propFlagsResolved = propFlagsResolved ^ AppearancePropFlags.BackColor;
				appData.BackColor = backColor;
			}

			if ( 0 != ( propFlagsResolved & AppearancePropFlags.BackColor2 ) )
			{
				propFlagsResolved = propFlagsResolved ^ AppearancePropFlags.BackColor2;

				appData.BackColor2 = backColor2;

			}

			if ( 0 != ( propFlagsResolved & AppearancePropFlags.ForeColor ) )
			{
				propFlagsResolved = propFlagsResolved ^ AppearancePropFlags.ForeColor;
				appData.ForeColor = foreColor;
			}

			if ( 0 != ( propFlagsResolved & AppearancePropFlags.BorderColor ) )
			{
				propFlagsResolved = propFlagsResolved ^ AppearancePropFlags.BorderColor;
				appData.BorderColor = borderColor;
			}

			if ( 0 != ( propFlagsResolved & AppearancePropFlags.BorderColor3DBase ) )
			{
				propFlagsResolved = propFlagsResolved ^ AppearancePropFlags.BorderColor3DBase;
				appData.BorderColor3DBase = borderColor3DBase;
			}

			if ( 0 != ( propFlagsResolved & AppearancePropFlags.BackColorDisabled ) )
			{
				propFlagsResolved = propFlagsResolved ^ AppearancePropFlags.BackColorDisabled;
				appData.BackColorDisabled = backColorDisabled;
			}

			if ( 0 != ( propFlagsResolved & AppearancePropFlags.BackColorDisabled2 ) )
			{
				propFlagsResolved = propFlagsResolved ^ AppearancePropFlags.BackColorDisabled2;
				appData.BackColorDisabled2 = backColorDisabled2;
			}

			// Take into account the ForeColorDisabled property.
			// 
			if ( 0 != ( propFlagsResolved & AppearancePropFlags.ForeColorDisabled ) )
			{
				propFlagsResolved = propFlagsResolved ^ AppearancePropFlags.ForeColorDisabled;
				appData.ForeColorDisabled = foreColorDisabled;
			}

			// After the steps above, propFlagsResolved holds only the allowed flags that no step
			// handled. This line keeps exactly those, plus the flags outside the mask, in the
			// caller's flags, while the flags that were assigned are cleared. Any change to the
			// bookkeeping above changes what the caller sees.
			requestedPropFlags = ( requestedPropFlags & ~onlyResolveTheseProps ) | propFlagsResolved;
		}

		#region ResolveAlignments

		/// <summary>
		/// Unlike ResolveColors there is no mask here. Every alignment flag present in flags is
		/// filled from the matching argument and cleared, and flags for anything else stay set for
		/// later steps.
		/// </summary>
		internal static void ResolveAlignments(
			ref AppearanceData appData,
			ref AppearancePropFlags flags,
			HAlign textHAlign,
			VAlign textVAlign,
			HAlign imageHAlign,
			VAlign imageVAlign)
		{
			if ( 0 != ( flags & AppearancePropFlags.TextHAlign ) )
			{
				flags = flags ^ AppearancePropFlags.TextHAlign;
				appData.TextHAlign = textHAlign;
			}

			if ( 0 != ( flags & AppearancePropFlags.TextVAlign ) )
			{
				flags = flags ^ AppearancePropFlags.TextVAlign;
				appData.TextVAlign = textVAlign;
			}

			if ( 0 != ( flags & AppearancePropFlags.ImageHAlign ) )
			{
				flags = flags ^ AppearancePropFlags.ImageHAlign;
				appData.ImageHAlign = imageHAlign;
			}

			if ( 0 != ( flags & AppearancePropFlags.ImageVAlign ) )
			{
				flags = flags ^ AppearancePropFlags.ImageVAlign;
				appData.ImageVAlign = imageVAlign;
			}
		}

		#endregion // ResolveAlignments

		#region String Helpers

		/// <summary>
		/// Only the exact Environment.NewLine sequence is replaced, so where that is "\r\n" a lone
		/// "\n" stays as it is. text must not be null.
		/// </summary>
		internal static string ToSingleLine( string text )
		{
			string newLine = Environment.NewLine;
			return text.Replace( newLine, " " );
		}

		/// <summary>
		/// Null and zero-length strings both count as empty; a string of whitespace does not.
		/// </summary>
		internal static bool IsEmpty( string str )
		{
			return null == str || 0 == str.Length;
		}

		/// <summary>
		/// A null text is treated as empty, so with delim "'" the result is "''". A null or empty
		/// delim returns the text unwrapped.
		/// </summary>
		internal static string ApplyDelimiters( string text, string delim )
		{
			if ( null == text )
				text = string.Empty;

			if ( null != delim && delim.Length > 0 )
				text = delim + text + delim;

			return text;
		}

		#endregion // String Helpers

		#region MaxActivation

		/// <summary>
		/// Rank of each Activation value, indexed by its integer value. MaxActivation compares
		/// these ranks rather than the raw values, so the values 2 and 3 swap order.
		/// </summary>
		private static readonly int[] activationLogicalOrder = { 0, 1, 3, 2 };

		/// <summary>
		/// Returns whichever argument has the higher rank, preferring a2 on a tie. For example,
		/// with integer values 2 and 3 the ranks are 3 and 2, so the value 2 is returned even
		/// though it is numerically smaller. Both values must cast to 0 through 3.
		/// </summary>
		internal static Activation MaxActivation( Activation a1, Activation a2 )
		{
			return GridUtils.activationLogicalOrder[(int)a1] > GridUtils.activationLogicalOrder[(int)a2] ? a1 : a2;
		}

		#endregion // MaxActivation

		#region Element ToolTip Info related stuff

		/// <summary>
		/// Returns null for null or empty text. Otherwise an existing UIElementToolTipItem is
		/// reused and given the new text, and any other or missing item is replaced with a new one.
		/// Repeated setup on the same element therefore doesn't allocate again.
		/// </summary>
		internal static UIElementToolTipItem CreateToolTipItem( string toolTipText, IToolTipItem existingToolTipItem )
		{
			UIElementToolTipItem toolTipItem = null;

			if ( null != toolTipText && toolTipText.Length > 0 )
			{
				toolTipItem = existingToolTipItem as UIElementToolTipItem;

                if ( null == toolTipItem )
					toolTipItem = new UIElementToolTipItem( toolTipText );
				else
					toolTipItem.Initialize( toolTipText );
			}

			return toolTipItem;
		}

		/// <summary>
		/// With non-empty text the element gets a plain text tooltip. With empty text and
		/// useTextElemText, it gets the shared item that shows the text element's own text, but
		/// only if the element has a direct TextUIElementBase child. In every other case the
		/// element's tooltip is set to null. Returns whether a tooltip was assigned.
		/// </summary>
		internal static bool SetupElementToolTip( UIElement element, string toolTipText, bool useTextElemText )
		{
			UIElementToolTipItemBase toolTipItem = null;

			if ( null == toolTipText || 0 == toolTipText.Length )
			{
				if ( useTextElemText )
				{
					// Check if the text element exists.
					// 
					TextUIElementBase textUIElement = (TextUIElementBase)GridUtils.GetChild( element, typeof( TextUIElementBase ) );
					if ( null != textUIElement )
					{
						// Need to set this in order for the ToolTip to be recreated after it's cleared.
						// 
						textUIElement.TrackCharactersRendered = true;
						textUIElement.TrackTextArea = true;

						toolTipItem = TextUIElementToolTipItem.Value;
					}
				}
			}
			else
			{
				toolTipItem = CreateToolTipItem( toolTipText, element.ToolTipItem );
			}

			// Assigned unconditionally, so a previous tooltip is removed when no new one applies.
			element.ToolTipItem = toolTipItem;

			return null != toolTipItem;
		}

		/// <summary>
		/// Base class that turns subclass-provided text into the ToolTipInfo requested through
		/// IToolTipItem; showToolTipOverElement decides whether the tip is laid exactly over the
		/// element.
		/// </summary>
		internal abstract class UIElementToolTipItemBase : IToolTipItem
		{
			internal bool showToolTipOverElement = false;

			#region IToolTipItem Members

			/// <summary>
			/// The default info passed in is modified and returned. Its text is always replaced,
			/// even with null. Location, size and zero margins are set only when there is text, the
			/// flag is on and the element has a control, so that the tip covers the element's
			/// on-screen rectangle.
			/// </summary>
			ToolTipInfo IToolTipItem.GetToolTipInfo( Point mousePosition, UIElement element, UIElement previousToolTipElement, ToolTipInfo toolTipInfoDefault )
			{
				string toolTipText = this.GetToolTipText( mousePosition, element, previousToolTipElement, toolTipInfoDefault );

				if ( null != toolTipText && toolTipText.Length > 0 
					&& this.showToolTipOverElement 	&& null != element && null != element.Control && null != element.Control )
				{
					Rectangle elementScreenRect = element.Control.RectangleToScreen( element.DrawingRect );

					toolTipInfoDefault.Location = elementScreenRect.Location;
					toolTipInfoDefault.Size = elementScreenRect.Size;
					toolTipInfoDefault.Margins = new Margins( 0, 0, 0, 0, false );
				}

				toolTipInfoDefault.ToolTipText = toolTipText;

				return toolTipInfoDefault;
			}

			#endregion

			protected abstract string GetToolTipText( Point mousePosition, UIElement element, UIElement previousToolTipElement, ToolTipInfo toolTipInfoDefault );
		}

		/// <summary>
		/// Holds fixed text. Initialize lets CreateToolTipItem give an element's existing item new
		/// text instead of creating another item.
		/// </summary>
		internal class UIElementToolTipItem : UIElementToolTipItemBase
		{
			private string toolTipText = null;

			internal UIElementToolTipItem( string toolTipText )
			{
				this.toolTipText = toolTipText;
			}

			internal void Initialize( string toolTipText )
			{
				this.toolTipText = toolTipText;
			}

			protected override string GetToolTipText( Point mousePosition, UIElement element, UIElement previousToolTipElement, ToolTipInfo toolTipInfoDefault )
			{
				return toolTipText;
			}
		}

		/// <summary>
		/// One shared instance, created lazily by Value and handed out by SetupElementToolTip. It
		/// keeps no per-element state, and its constructor turns on placing the tip over the
		/// element.
		/// </summary>
		private class TextUIElementToolTipItem : UIElementToolTipItemBase
		{
			private static TextUIElementToolTipItem VALUE = null;

			private TextUIElementToolTipItem() 
			{
				this.showToolTipOverElement = true;
			}

			internal static TextUIElementToolTipItem Value
			{
				get
				{
					if ( null == VALUE )
						VALUE = new TextUIElementToolTipItem();

					return VALUE;
				}
			}

			protected override string GetToolTipText( Point mousePosition, UIElement element, UIElement previousToolTipElement, ToolTipInfo toolTipInfoDefault )
			{
				// Check if the text element exists.
				// 
				TextUIElementBase textUIElement = null != element ? (TextUIElementBase)GridUtils.GetChild( element, typeof( TextUIElementBase ) ) : null;

				if ( null != textUIElement )
				{
					// if our text is not fully visible
					if ( ! textUIElement.IsTextFullyVisible )
						return textUIElement.Text;
				}

				return null;
			}
		}

		#endregion // Element ToolTip Info related stuff

		#region IMeetsCriteria Helper Implementations

		internal class NonNullCriteria : IMeetsCriteria
		{
			#region IMeetsCriteria Members
			public bool MeetsCriteria( object item )
			{
				return item != null;
			}
			#endregion
		}
		#endregion // IMeetsCriteria Helper Implementations

		#region Lazy Enumerator Implementations

		// Enumerator
		internal class MeetsCriteriaEnumerator : System.Collections.IEnumerator
		{
			#region Fields
			/// <summary>
			/// Wraps an inner enumerator and yields only the items the callback accepts. Nothing is
			/// filtered until MoveNext is called.
			/// </summary>
			private System.Collections.IEnumerator enumerator;
			private IMeetsCriteria meetsCriteriaCallback;
			private object currentItem;
			#endregion // Fields

			#region Constructors
			/// <summary>
			/// Both arguments are required; a null throws ArgumentNullException before any field is
			/// set.
			/// </summary>
			internal MeetsCriteriaEnumerator( System.Collections.IEnumerator enumerator, IMeetsCriteria meetsCriteriaCallback )
			{
				GridUtils.ValidateNull( enumerator );
				GridUtils.ValidateNull( meetsCriteriaCallback );

				this.enumerator = enumerator;
				this.meetsCriteriaCallback = meetsCriteriaCallback;
			}
			#endregion // Constructors

			#region IEnumerator Members

			/// <summary>
			/// Resets the inner enumerator, so filtering starts over from its first item. An inner
			/// enumerator that doesn't support Reset throws here.
			/// </summary>
			public void Reset()
			{
				enumerator.Reset();

				// Avoid accidentally keeping the item alive for GC.
				//
				currentItem = null;
			}

			/// <summary>
			/// Advances the inner enumerator until the callback accepts an item, and returns false
			/// once the inner sequence ends. For example, over [a, null, b] with NonNullCriteria,
			/// the first call yields a, the second skips null and yields b, and the third returns
			/// false.
			/// </summary>
			public bool MoveNext()
			{
				while ( true )
				{
					if ( ! enumerator.MoveNext() )
						return false;

					currentItem = enumerator.Current;

					if ( meetsCriteriaCallback.MeetsCriteria( this.currentItem ) )
						return true;
				}
			}

			/// <summary>
			/// Returns the last item examined, which after a true MoveNext is the accepted item. It
			/// is null before the first MoveNext and after Reset.
			/// </summary>
			public object Current
			{
				get
				{
					return this.currentItem;
				}
			}

			#endregion

		}

		// Enumerable
		internal class MeetsCriteriaEnumerable : System.Collections.IEnumerable
		{
			#region Fields
			/// <summary>
			/// The source sequence and the criteria. Each GetEnumerator call filters a new
			/// enumerator of the source, so the sequence can be enumerated more than once.
			/// </summary>
			private System.Collections.IEnumerable e;
            private IMeetsCriteria i;
			#endregion // Fields

			#region Constructors
			internal MeetsCriteriaEnumerable( System.Collections.IEnumerable e, IMeetsCriteria i )
			{
				ValidateNull( e );
				ValidateNull( i );

				this.e = e;
                this.i = i;
			}
			#endregion // Constructors

			#region IEnumerable Members

			public System.Collections.IEnumerator GetEnumerator()
			{
				return new MeetsCriteriaEnumerator( this.e.GetEnumerator(), this.i );
			}

			#endregion

		}
		#endregion // Lazy Enumerator Implementations

		#region Alphabetical Comparer

		/// <summary>
		/// Orders columns by caption, ignoring case, using either the column chooser caption or the
		/// header caption. When either argument is not an UltraGridColumn, both strings stay null
		/// and compare as equal, so such items are treated as ties.
		/// </summary>
		internal class AlphabeticalComparer : System.Collections.IComparer
		{
			private bool useColumnChooserCaption;

			internal AlphabeticalComparer()
				: this( false ) 
			{ }

			internal AlphabeticalComparer( bool useColumnChooserCaption )
			{
				this.useColumnChooserCaption = useColumnChooserCaption;
			}

			public int Compare( object x, object y )
			{
				string string0 = null;
				string string1 = null;

				bool ignoreCase = true;

				if( x is UltraGridColumn && y is UltraGridColumn )
				{
					if ( useColumnChooserCaption )
					{
						string0 = ( (UltraGridColumn)x ).ColumnChooserCaptionResolved;
						string1 = ( (UltraGridColumn)y ).ColumnChooserCaptionResolved;
					}
					else
					{
                        string0 = ((UltraGridColumn)x).Header.Caption;
                        string1 = ((UltraGridColumn)y).Header.Caption;
                    }
				}

				// String.Compare with ignoreCase true uses the current culture; a null caption
				// sorts before any non-null one.
				return String.Compare( string0, string1, ignoreCase );
			}
		}

		#endregion Alphabetical Comparer

		#region FlattenedGridBagConstraint

		/// <summary>
		/// Presents the constraint of an item nested in a group as a constraint in the flattened
		/// grid. Origins are shifted by the group offsets, and every other value is read from the
		/// wrapped constraint on each access, so later changes to that constraint show through.
		/// </summary>
		public class FlattenedGridBagConstraint : IGridBagConstraint
		{
			#region Member Variables

			private IGridBagConstraint groupedGridBagConstraint;
			private int offSetX;
			private int offSetY;

			#endregion // Member Variables


			#region Constructor

			internal FlattenedGridBagConstraint( IGridBagConstraint groupedGridBagConstraint, int offSetX, int offSetY )
			{
				this.groupedGridBagConstraint = groupedGridBagConstraint;
				this.offSetX = offSetX;
				this.offSetY = offSetY;
			}

			#endregion // Constructor


			#region Interface Implementation

			#region Anchor

			public Infragistics.Win.Layout.AnchorType Anchor
			{
				get { return this.groupedGridBagConstraint.Anchor; }
			}

			#endregion // Anchor

			#region Fill

			public Infragistics.Win.Layout.FillType Fill
			{
				get { return this.groupedGridBagConstraint.Fill; }
			}

			#endregion // Fill

			#region Insets

			public Infragistics.Win.Layout.Insets Insets
			{
				get { return this.groupedGridBagConstraint.Insets; }
			}

			#endregion // Insets

			#region OriginX

			public int OriginX
			{
				get { return this.groupedGridBagConstraint.OriginX + this.offSetX; }
			}

			#endregion // OriginX

			#region OriginY

			public int OriginY
			{
				get { return this.groupedGridBagConstraint.OriginY + this.offSetY; }
			}

			#endregion // OriginY

			#region SpanX

			public int SpanX
			{
				get { return this.groupedGridBagConstraint.SpanX; }
			}

			#endregion // SpanX

			#region SpanY

			public int SpanY
			{
				get { return this.groupedGridBagConstraint.SpanY; }
			}

			#endregion // SpanY

			#region WeightX

			public float WeightX
			{
				get { return this.groupedGridBagConstraint.WeightX; }
			}

			#endregion // WeightX

			#region WeightY

			public float WeightY
			{
				get { return this.groupedGridBagConstraint.WeightY; }
			}

			#endregion // WeightY

			#endregion // Interface Implementation
		} 

		#endregion // FlattenedGridBagConstraint

		/// <summary>
		/// Builds a larger bitmap with padding added on each side. The Bitmap constructor scales
		/// the image to the new size, but the loop then overwrites every pixel: paddingColor
		/// outside the original image area, and the unscaled source pixel inside it. For example, a
		/// 16x16 image with left and right 2 and top and bottom 1 becomes 20x18, and target pixel
		/// (2,1) takes source pixel (0,0).
		/// </summary>
		internal static Bitmap AddPadding( Bitmap image, Infragistics.Win.Layout.Insets padding, Color paddingColor )
		{
			Bitmap newBitmap = new Bitmap( image, image.Width + padding.Left + padding.Right, image.Height + padding.Top + padding.Bottom );
			int newWidth = newBitmap.Width;
			int newHeight = newBitmap.Height;

			for ( int row = 0; row < newHeight; row++ )
			{
				for ( int col = 0; col < newWidth; col++ )
				{
					if ( col < padding.Left || row < padding.Top || col >= padding.Left + image.Width || row >= padding.Top + image.Height )
					{
						newBitmap.SetPixel( col, row, paddingColor );
						continue;
					}
					
					newBitmap.SetPixel( col, row, image.GetPixel( col - padding.Left, row - padding.Top ) );
				}
			}

			return newBitmap;
		}

		#region GetChild

		/// <summary>
		/// Searches only direct children, in order, and returns the first whose type is, or derives
		/// from, type. Grandchildren are not examined.
		/// </summary>
		internal static UIElement GetChild( UIElement parent, System.Type type )
		{
			if ( ! parent.HasChildElements )
				return null;

			UIElementsCollection children = parent.ChildElements;

			int childCount = children.Count;

			for ( int i = 0; i < childCount; i++ )
			{
				UIElement child = children[ i ];

				if ( IsObjectOfType( child, type ) )
					return child;
			}

			return null;
		}
		#endregion // GetChild

		#region GetBandAssociatedWithChapteredColumn

		/// <summary>
		/// Scans the layout's sorted bands for the first band whose ParentColumn is this column. A
		/// column without a band or layout returns null.
		/// </summary>
		internal static UltraGridBand GetBandAssociatedWithChapteredColumn( UltraGridColumn chapteredColumn )
		{
			UltraGridLayout layout = chapteredColumn.Band != null
				? chapteredColumn.Band.Layout
				: null;

			BandsCollection bands = layout != null
				? layout.SortedBands
				: null;

			if ( bands != null )
			{
				int bandCount = bands.Count;

				for ( int i = 0; i < bandCount; i++ )
				{
					UltraGridBand band = bands[ i ];

					if ( band.ParentColumn == chapteredColumn )
						return band;
				}
			}

			return null;
		}
		#endregion // GetBandAssociatedWithChapteredColumn

		#region RemoveAll

		/// <summary>
		/// Removes every entry reference-equal to itemToRemove in one pass: kept items slide left
		/// over the gap, then the tail is trimmed once. For example, removing X from [A, X, B, X,
		/// C] shifts B to index 1 and C to index 2, removedCount ends at 2, and RemoveRange(3, 2)
		/// leaves [A, B, C].
		/// </summary>
		internal static void RemoveAll<T>( List<T> list, T itemToRemove ) where T : class
		{
			int removedCount = 0;
			int count = list.Count;

			for ( int i = 0; i < count; i++ )
			{
				// With a class constraint, == compares references, so an equal but distinct object
				// is kept.
				if ( itemToRemove == list[ i ] )
					removedCount++;
				else if ( 0 != removedCount )
					list[ i - removedCount ] = list[ i ];
			}

			list.RemoveRange( count - removedCount, removedCount );
		}

		#endregion // RemoveAll

		#region GetDragIndicatorOffset

		/// <summary>
		/// Computes where the drag indicator sits relative to the mouse; dragElements must hold at
		/// least one element. By default the indicator is centred horizontally and placed above by
		/// its full height, so a union 100 wide and 40 high gives (-50, -40). If the mouse is
		/// inside the union, the grab point is kept: a union at (10, 20) with the mouse at (30, 35)
		/// gives (-20, -15).
		/// </summary>
		internal static Point GetDragIndicatorOffset( UIElement[] dragElements )
		{
			Rectangle unionRect = dragElements[ 0 ].Rect;

			for ( int i = 1; i < dragElements.Length; i++ )
				unionRect = Rectangle.Union( unionRect, dragElements[ i ].Rect );

			Point offset = new Point( -unionRect.Width / 2, -unionRect.Height );

			UIElement firstElement = dragElements[ 0 ];
			if ( null != firstElement.Control )
			{
				// The mouse position is converted to the control's client coordinates so it can be
				// compared with the element rectangles.
				Point mousePosition = firstElement.Control.PointToClient( Control.MousePosition );

				if ( unionRect.Contains( mousePosition ) )
					offset = new Point( unionRect.X - mousePosition.X, unionRect.Y - mousePosition.Y );
			}

			return offset;
		}

		#endregion // GetDragIndicatorOffset

		#region FlattenGroupedLayoutManager

		/// <summary>
		/// Builds a new grid-bag manager in which nested groups are replaced by their contents.
		/// Ordinary items keep their constraints. Group items contribute their leaves through the
		/// recursive helper, shifted by the group's origin, and a group item itself is added only
		/// when it is empty and is not a header content item.
		/// </summary>
		internal static LayoutManagerBase GetFlattenedLayoutManager( LayoutManagerBase groupedLayoutManager )
		{
			LayoutManagerBase flattedenedLayoutManager = UltraGridBand.CreateGridBagLayoutManager();

			foreach ( ILayoutItem currentItem in groupedLayoutManager.LayoutItems )
			{
				GroupLayoutItemBase groupLayoutItem = currentItem as GroupLayoutItemBase;
				if ( groupLayoutItem != null )
				{
					// The layout manager may not have the constraint specified
					IGridBagConstraint groupConstraint = groupedLayoutManager.LayoutItems.GetConstraint( groupLayoutItem ) as IGridBagConstraint;
					// Header content groups skip both the empty check and the reset of the cached
					// cell rectangle, and go straight to flattening.
					if ( !( groupLayoutItem is GroupLayoutItemHeaderContent ) )
					{
						if ( groupLayoutItem.LayoutManager.LayoutItems.Count == 0 )
						{
							// If the group is empty, just add it as if it were a regular layout item. 
							flattedenedLayoutManager.LayoutItems.Add( currentItem, groupedLayoutManager.LayoutItems.GetConstraint( currentItem ) );
							continue;
						}

						groupLayoutItem.RowLayoutGroupInfo.CachedItemRectCell = Rectangle.Empty;
					}

					// The group's own origin becomes the base offset for everything inside it;
					// groupConstraint must be an IGridBagConstraint here.
					int offSetX = groupConstraint.OriginX;
					int offSetY = groupConstraint.OriginY;

					GetFlattenedLayoutManagerHelper( flattedenedLayoutManager, groupLayoutItem, offSetX, offSetY );
				}
				else
				{
					object constraint = groupedLayoutManager.LayoutItems.GetConstraint( currentItem );
					flattedenedLayoutManager.LayoutItems.Add( currentItem, constraint );
				}
			}

			return flattedenedLayoutManager;
		}

		/// <summary>
		/// Adds only leaf items to the flattened manager, and descends into nested groups with
		/// their origin added to the running offset. For example, a group at (2, 0) containing a
		/// group at (1, 3) whose leaf has origin (0, 1) gives offset (3, 3) and a flattened origin
		/// of (3, 4).
		/// </summary>
		internal static void GetFlattenedLayoutManagerHelper( LayoutManagerBase flattenedLayoutManager, GroupLayoutItemBase groupLayoutItemBase, int offSetX, int offSetY )
		{
			LayoutManagerBase layoutManager = groupLayoutItemBase.LayoutManager;
			foreach ( ILayoutItem currentItem in layoutManager.LayoutItems )
			{
				GroupLayoutItemBase innerGroupLayoutItem = currentItem as GroupLayoutItemBase;
				if ( innerGroupLayoutItem != null )
				{
					IGridBagConstraint groupConstraint = layoutManager.LayoutItems.GetConstraint( innerGroupLayoutItem ) as IGridBagConstraint;

					GetFlattenedLayoutManagerHelper(
						flattenedLayoutManager,
						innerGroupLayoutItem,
						offSetX + groupConstraint.OriginX,
						offSetY + groupConstraint.OriginY );
				}
				else
				{
					IGridBagConstraint constraint = layoutManager.LayoutItems.GetConstraint( currentItem ) as IGridBagConstraint;
					FlattenedGridBagConstraint flattenedConstraint = new FlattenedGridBagConstraint( constraint, offSetX, offSetY );

					flattenedLayoutManager.LayoutItems.Add( currentItem, flattenedConstraint );
				}
			}
		}

		#endregion // FlattenGroupedLayoutManager

		#region GetHeaderFromLayoutItem

		/// <summary>
		/// Checks run from the most to the least common type; an item that matches none of them
		/// returns null.
		/// </summary>
		internal static HeaderBase GetHeaderFromLayoutItem( ILayoutItem item )
		{
			// First check the header, because it is much more common.
			HeaderBase header = item as HeaderBase;
			if ( header != null )
				return header;

			// The UltraGridColumn is an ILayoutItem, but it doesn't have a header on it, so try to get it from 
			// the column itself.
			UltraGridColumn column = item as UltraGridColumn;
			if ( column != null )
				return column.Header;

			GroupLayoutItemBase group = item as GroupLayoutItemBase;
			if ( group != null  )
				return group.Group.Header;

			RowAutoSizeLayoutManagerHolder.CellLayoutItem cellLayoutItem = item as RowAutoSizeLayoutManagerHolder.CellLayoutItem;
			if ( cellLayoutItem != null )
				return cellLayoutItem.Column.Header;

			SummaryLayoutItem summaryItem = item as SummaryLayoutItem;
			if (summaryItem != null)
				return summaryItem.Column.Header;

			return null;
		}
		#endregion // GetHeaderFromLayoutItem

		#region GetColumnFromLayoutItem
		/// <summary>
		/// A column item is returned as it is. Headers, autosize cell items and summary items give
		/// their column, and anything else gives null.
		/// </summary>
		internal static UltraGridColumn GetColumnFromLayoutItem(ILayoutItem item)
		{
			UltraGridColumn column = item as UltraGridColumn;
			if ( null == column )
			{
				if ( item is ColumnHeader )
					column = ((ColumnHeader)item).Column;
				else if ( item is RowAutoSizeLayoutManagerHolder.CellLayoutItem )
					column = ((RowAutoSizeLayoutManagerHolder.CellLayoutItem)item).Column;
				else if ( item is SummaryLayoutItem )
					column = ((SummaryLayoutItem)item).Column;
			}

			return column;
		}
		#endregion // GetColumnFromLayoutItem

		#region SetCursorToCurrent

		/// <summary>
		/// Sets Cursor.Current for the requested cursor. HideColumn uses the grid's
		/// HideColumnCursor, or No when there is no grid, and if that cursor is null the current
		/// cursor is left unchanged. Values not listed fall back to Default.
		/// </summary>
		internal static void SetCursorToCurrent( UltraGridBase grid, CurrentCursor currentCursor )
		{
			Cursor cursorToSet = null;

			switch ( currentCursor )
			{
				case CurrentCursor.Arrow:
				{
					cursorToSet = Cursors.Arrow;
					break;
				}

				case CurrentCursor.No:
				{
					cursorToSet = Cursors.No;
					break;
				}

				case CurrentCursor.HideColumn:
				{
					cursorToSet = null != grid ? grid.HideColumnCursor : Cursors.No;
					break;
				}

				default:
				{
					cursorToSet = Cursors.Default;
					break;
				}
			}

			if ( null != cursorToSet )
			{
				Cursor.Current = cursorToSet;
			}
		}

		#endregion SetCursorToCurrent

		#region InitializeArray

		/// <summary>
		/// Fills the whole array. The ranged overload fills length slots from startIndex and throws
		/// IndexOutOfRangeException if the range runs past the end.
		/// </summary>
		internal static void InitializeArray( int[] arr, int val )
		{
			GridUtils.InitializeArray( arr, val, 0, arr.Length );
		}

		internal static void InitializeArray( int[] arr, int val, int startIndex, int length )
		{
			for ( int i = 0; i < length; i++ )
				arr[ startIndex + i ] = val;
		}

		#endregion InitializeArray

		#region Deflate

		/// <summary>
		/// Shrinks both dimensions by delta without clamping: a 10x10 size deflated by 12 becomes
		/// -2x-2, and a negative delta enlarges it.
		/// </summary>
		internal static void Deflate( ref Size size, int delta )
		{
			GridUtils.Deflate( ref size, delta, delta );
		}

		internal static void Deflate( ref Size size, int deltaWidth, int deltaHeight )
		{
			size.Width -= deltaWidth;
			size.Height -= deltaHeight;
		}

		#endregion Deflate

		#region IsHotTracking

		/// <summary>
		/// Hot tracking is shown only when the caller's flag is set, the element exists and is
		/// enabled, its layout has no cell in or entering edit mode, and no element outside it
		/// holds mouse capture. Capture held by one of its descendants still allows hot tracking.
		/// </summary>
		internal static bool IsHotTracking( UIElement elem, bool isHotTracking )
		{
			if ( !isHotTracking || null == elem || false == elem.Enabled )
				return false;

			UltraGridLayout layout = (UltraGridLayout)elem.GetContext( typeof( UltraGridLayout ) );

			if ( null == layout || null != layout.CellInEditMode || null != layout.CellGoingIntoEditMode )
				return false;

			ControlUIElementBase controlElem = elem.ControlElement;

			if ( null != controlElem && null != controlElem.ElementWithMouseCapture )
			{
				UIElement elemWithCapture = controlElem.ElementWithMouseCapture;

				if ( ! elemWithCapture.IsDescendantOf( elem ) )
					return false;
			}

			return true;
		}
		
		/// <summary>
		/// Finds the enclosing row element and applies IsHotTracking, using the row's flag for
		/// whether the mouse is over its selector or cell area. A null input, or no row ancestor,
		/// gives false.
		/// </summary>
		internal static bool IsRowHotTracking( UIElement rowDescendantElem )
		{
			RowUIElementBase rowElem = null == rowDescendantElem 
				? null : (RowUIElementBase)rowDescendantElem.GetAncestor( typeof( RowUIElementBase ) );

			return null != rowElem 
				? IsHotTracking( rowElem, rowElem.isMouseOverSelectorOrCellArea ) : false;
		}

		#endregion IsHotTracking
		
		#region GetElemCount

		/// <summary>
		/// Counts entries that are reference-equal to elem. Two separately boxed equal values are
		/// different objects, so they don't match.
		/// </summary>
		internal static int GetElemCount( object[] arr, object elem )
		{
			int count = 0;
			for ( int i = 0; i < arr.Length; i++ )
				if ( elem == arr[i] )
					count++;

			return count;
		}

		#endregion GetElemCount

		#region GetFirstItem

		/// <summary>
		/// A null or empty list gives default(T), which for a reference type can't be told apart
		/// from a stored null.
		/// </summary>
		internal static T GetFirstItem<T>( List<T> list )
		{
			return null == list || list.Count <= 0 ? default( T ) : list[0];
		}

		#endregion // GetFirstItem

		#region GetLastItem

		internal static T GetLastItem<T>( List<T> list )
		{
			return null == list || list.Count <= 0 ? default( T ) : list[ list.Count - 1 ];
		}

		#endregion // GetLastItem

		#region IsBackgroundOpaque

		/// <summary>
		/// Returns true if the background of specified appearance is opaque. NOTE: Doesn't take into
		/// account texture background.
		/// </summary>
		internal static bool IsBackgroundOpaque( ref AppearanceData appData )
		{
			// A transparent back color alpha always means the background is not opaque.
			if ( Alpha.Transparent == appData.BackColorAlpha )
				return false;

			// Under Default or UseAlphaLevel the AlphaLevel decides: 1 to 254 means translucent,
			// while 0 is treated as unset and 255 as solid. For example, AlphaLevel 128 returns
			// false, and 0 or 255 returns true. Every other BackColorAlpha value counts as opaque.
			if ( Alpha.Default == appData.BackColorAlpha
				|| Alpha.UseAlphaLevel == appData.BackColorAlpha )
			{
				// If the alpha level is less than 255 then there is some transparency.
				//
				int alphaLevel = appData.AlphaLevel;
				if ( 0 != alphaLevel && alphaLevel < 255 )
					return false;
			}

			return true;
		}

		#endregion // IsBackgroundOpaque

		#region IsBackgroundFullyTransparent

		/// <summary>
		/// Returns true if the specified appearance is fully transparent (specifically if it has a transparent
		/// back color alpha or empty or transparent background colors).
		/// </summary>
		internal static bool IsBackgroundFullyTransparent( ref AppearanceData appData )
		{
			// Checks run in order. A background image that isn't made transparent makes the
			// background visible, and a transparent back color alpha makes it invisible whatever
			// the colors are. After that, BackColor, and BackColor2 only when a real gradient
			// style is set, must be empty or Transparent.
			if ( null != appData.ImageBackground && Alpha.Transparent != appData.ImageBackgroundAlpha )
				return false;

			if ( Alpha.Transparent == appData.BackColorAlpha )
				return true;

			if ( Color.Empty != appData.BackColor
				&& Color.Transparent != appData.BackColor )
			{
				return false;
			}

			if ( GradientStyle.None != appData.BackGradientStyle
				&& GradientStyle.Default != appData.BackGradientStyle
				&& Color.Empty != appData.BackColor2
				&& Color.Transparent != appData.BackColor2 )
			{
				return false;
			}

			return true;
		}

		#endregion // IsBackgroundFullyTransparent

		#region ShouldDrawBackColor

		internal static bool ShouldDrawBackColor( ref AppearanceData appData )
		{
			return ! IsBackgroundFullyTransparent( ref appData );
		}

		/// <summary>
		/// Only a role whose resolution order uses the style before or after the control settings
		/// is considered. The role's Normal-state appearance is resolved for all render properties
		/// into a new AppearanceData, and the result is true when that background isn't fully
		/// transparent. No role, or a resolution order without the style, returns false.
		/// </summary>
		internal static bool ShouldDrawBackColor( UltraGridLayout layout, StyleUtils.Role eRole )
		{
			ResolutionOrderInfo ro;

			UIRole role = StyleUtils.GetRole( layout, eRole, out ro );

			if ( ro.UseStyleBefore || ro.UseStyleAfter )
			{
				if ( null != role )
				{
					AppearanceData appData = new AppearanceData( );

					AppearancePropFlags flags = AppearancePropFlags.AllRender;
                    
					role.ResolveAppearance( ref appData, ref flags, RoleState.Normal );

					if ( ShouldDrawBackColor( ref appData ) )
						return true;
				}
			}

			return false;
		}

		#endregion ShouldDrawBackColor

		#region ScrollRegion Helper methods

		/// <summary>
		/// A null element returns null; otherwise the region comes from the element's context
		/// lookup.
		/// </summary>
		internal static RowScrollRegion GetRowScrollRegion( UIElement elem )
		{
			if ( null == elem )
				return null;

			return (RowScrollRegion) elem.GetContext( typeof( RowScrollRegion ) );
		}

		internal static ColScrollRegion GetColScrollRegion( UIElement elem )
		{
			if ( null == elem )
				return null;

			return (ColScrollRegion) elem.GetContext( typeof( ColScrollRegion ) );
		}

		/// <summary>
		/// True only when the element sits in both a row scroll region and a column scroll region
		/// and both are the active ones.
		/// </summary>
		internal static bool IsElemFromActiveRsrCsr( UIElement elem )
		{
			RowScrollRegion rsr = GridUtils.GetRowScrollRegion( elem );
			ColScrollRegion csr = GridUtils.GetColScrollRegion( elem );

			return null != rsr && null != csr && rsr.IsActiveScrollRegion && csr.IsActiveScrollRegion;
		}

		#endregion ScrollRegion Helper methods

		#region List Helpers

		internal static T GetPrevItem<T>( List<T> list, T item )
		{
			return GridUtils.GetNextPrevItem<T>( list, item, false );
		}

		/// <summary>
		/// The next item relative to the passed in item in the list
		/// </summary>
		internal static T GetNextPrevItem<T>( List<T> list, T item, bool next )
		{
			// Finds the item's index and moves one step. An index outside the list gives
			// default(T): for example, the first item with next false gives index -1, and the last
			// item with next true gives Count.
			if ( null != list )
			{
				int index = list.IndexOf( item );

				index = next ? index + 1 : index - 1;

				if ( index >= 0 && index < list.Count )
					return list[ index ];
			} 

			return default( T );
		}
		#endregion // List Helpers

		#region IsFromSameRowsCollection

		/// <summary>
		/// Only the cells' bands are compared: the result is true when every cell has the same
		/// band, and also true for an empty sequence. Every item must be an UltraGridCell, or the
		/// foreach cast throws InvalidCastException.
		/// </summary>
		internal static bool IsFromSameRowsCollection( System.Collections.IEnumerable cells )
		{
			UltraGridBand gridBand = null;

			foreach ( UltraGridCell cell in cells )
			{
				if ( null == gridBand )
					gridBand = cell.Band;
				else if ( gridBand != cell.Band )
					return false;
			}

			return true;
		}

		#endregion // IsFromSameRowsCollection

		#region GetControlRoot

		// Returns the root of any control, which is the ultimate ancestor of the control.
		// A null control results in null being returned.
		internal static Control GetRoot( Control control )
		{
			//Make sure control is not null
			if( control != null )
			{
				//Check if control does not have a parent (is a root)
				while( control.Parent != null )
				{
					control = control.Parent;
				}
			}
			return control;
		}

		/// <summary>
		/// Prefers the form that contains the grid's editor container control. If that control
		/// isn't on a form, the grid's topmost parent is used. A null grid gives null.
		/// </summary>
		internal static Control GetRootControlForSearching( UltraGridBase grid )
		{
			if ( grid == null )
				return null;

			Control root = grid.EditorContainerControl.FindForm();

			if ( root == null )
				root = GridUtils.GetRoot( grid );

			return root;
		}
		#endregion // GetControlRoot

		#region IsBackgroundScrollable
		/// <summary>
		/// Determine if the current background settings allow the Layout engine to set its BackgroundIsScrollable value to true
		/// </summary>
		/// <param name="app">an appearance</param>
		internal static bool IsBackgroundScrollable( AppearanceBase app )
		{
			// A non-empty back color with alpha below 255, including Color.Transparent, prevents
			// the background from scrolling; an empty back color passes this check.
			Color color;
			if ( !( app.BackColor.IsEmpty ) &&
					( ( color = app.BackColor ).A < 255 ) )
				return false;

			if ( HasBackgroundImage( app ) )
				return false;

			// A gradient matters only when BackColor2 is set; the Default and None styles ignore
			// BackColor2.
			switch ( app.BackGradientStyle )
			{
				case GradientStyle.Default:
				case GradientStyle.None:
					break;
				default:
					if ( app.BackColor2 != Color.Empty )
						return false;
					break;
			}

			return true;
		}

		/// <summary>
		/// An image with zero width or height does not count.
		/// </summary>
		internal static bool HasBackgroundImage( AppearanceBase app )
		{
			Image elem;
			if ( ( elem = app.ImageBackground ) != null &&
					elem.Height > 0 &&
					elem.Width > 0 )
				return true;

			return false;
		}
		#endregion // IsBackgroundScrollable

		#region DisplaysTextValues

		/// <summary>
		/// True for any column with a value list, whatever its display style. Without a value list,
		/// a column whose editor supports value lists and doesn't compare by value also counts.
		/// </summary>
		internal static bool DisplaysTextValues( UltraGridColumn column )
		{
			IValueList idrop = column.ValueList;

			ValueList drop = idrop as ValueList;

			if ( null != drop )
			{
				ValueListDisplayStyle displayStyle = drop.DisplayStyle;

				if( displayStyle == ValueListDisplayStyle.DisplayText 
					|| displayStyle == ValueListDisplayStyle.DisplayTextAndPicture )
					return true;
			}

			if ( null != idrop )
				return true;

			EmbeddableEditorBase editor = column.Editor;

			if ( editor != null && editor.SupportsValueList )
			{				
				// Use ComparesByValue because formulas can be set on the column.
				// 
				if ( false == editor.ComparesByValue( column.EditorOwnerInfo, null ) ) 
                    return true;
						
			}

			return false;
		}
		#endregion // DisplaysTextValues

		#region SetCursorPosition

		// Setting Cursor.Position may throw a security exception
		// if the code is running in an appdomain that does not have all
		// security.
		internal static void SetCursorPosition(System.Drawing.Point screenPosition)
		{
			try
			{
				System.Windows.Forms.Cursor.Position = screenPosition;
			}
			catch (System.Security.SecurityException)
			{
				try
				{
					// if the Cursor command fails due to security, try using platform invoke directly
					NativeWindowMethods.SetCursorPosApi(screenPosition);
				}
				catch (System.Security.SecurityException)
				{
					// nothing we can do
				}
			}
		}
		#endregion //SetCursorPosition

		#region FocusControl

		// If focusing the control throws a SecurityException, try to set
		// the win32 focus directly. If that fails as well, return the
		// current focus state.
		//
		internal static bool FocusControl(Control control)
		{
			// Normally returns the result of Focus(). When a SecurityException is thrown, the
			// handle is focused through the native call if the control can take focus, and the
			// result is the control's Focused state afterwards.
			bool retVal;

			try
			{
				retVal = control.Focus();
			}
			catch (System.Security.SecurityException)
			{
				// check to see if we can simply set the win32 focus.
				try
				{
					if (control.CanFocus)
					{
						NativeWindowMethods.SetFocusApi(control.Handle);
					}
				}
				catch (System.Security.SecurityException)
				{
					// nothing we can do
				}

				// worst case return the focused state
				retVal = control.Focused;
			}

			return retVal;
		}
		#endregion //FocusControl

		#region FocusControlWithoutScrollingIntoView
		
		/// <summary>
		/// Gives the control focus while its AutoScrollOffset temporarily holds the position that
		/// the nearest auto-scrolling ancestor currently shows it at. The old offset is restored in
		/// finally, even if focusing throws.
		/// </summary>
		internal static void FocusControlWithoutScrollingIntoView(Control control)
		{
			Point oldAutoscrollOffset = control.AutoScrollOffset;
			try {
				// NOTE: The AutoScrollOffset value is apparently ClientRect relative, but it's 
				// not affected by the scrollableControl.AutoScrollPadding
				Point newAutoscrollOffset = control.Location;

				// Walks up the parents: each plain parent adds its Location to the offset, and the
				// first ScrollableControl with AutoScroll on stops the walk. There, the offset is
				// the old offset shifted by the difference between the current display location
				// and the location that would scroll the control into view.
				for (Control p = Utilities.GetParent(control); null != p; p = Utilities.GetParent(p))
				{
					ScrollableControl scrollableControl = p as ScrollableControl;
					if ( scrollableControl != null && scrollableControl.AutoScroll )
					{
						// Calculate the scrolled position of our subcontrol in
						// the scrollableControl
						Point displayRectLocation = Utilities.GetDisplayRectLocationToScrollControlIntoView( scrollableControl, control );
						newAutoscrollOffset = new Point(
							oldAutoscrollOffset.X + scrollableControl.DisplayRectangle.X - displayRectLocation.X,
							oldAutoscrollOffset.Y + scrollableControl.DisplayRectangle.Y - displayRectLocation.Y);
						break;
					}
					else
						// we should always offset for any other parent besides the scrollable one
						newAutoscrollOffset.Offset(p.Location);
				} // for
				control.AutoScrollOffset = newAutoscrollOffset;

				// Types that DisposableObject.HasSamePublicKey accepts go through FocusControl and
				// its security fallbacks; others use plain Focus.
				if (
					Infragistics.Shared.DisposableObject.HasSamePublicKey( control.GetType() ) )
				{
					FocusControl(control);
				}
				else 
				{
					control.Focus();
				}
					
			} // try
			finally {
				control.AutoScrollOffset = oldAutoscrollOffset;
			} // finally
		}
		#endregion // FocusControlWithoutScrollingIntoView

		#region GetDefaultDataType

		/// <summary>
		/// Maps a column style to the data type it edits, and several styles share a type. For
		/// example, every date, date-time and time style maps to DateTime. Any style not listed
		/// returns null.
		/// </summary>
		public static Type GetDefaultDataType( ColumnStyle style )
		{
			switch ( style )
			{
				case ColumnStyle.CheckBox:
				case ColumnStyle.TriStateCheckBox:
				case ColumnStyle.CheckBoxCustom1:
				case ColumnStyle.CheckBoxCustom2:
					return typeof( System.Boolean );

				case ColumnStyle.DropDownCalendar:
				case ColumnStyle.Date:
				case ColumnStyle.DateWithoutDropDown:
				case ColumnStyle.DateWithSpin:
				case ColumnStyle.DateTime:
				case ColumnStyle.DateTimeWithoutDropDown:
				case ColumnStyle.DateTimeWithSpin:
					return typeof( System.DateTime );

				case ColumnStyle.Color:
					return typeof( System.Drawing.Color );

				case ColumnStyle.Currency:
				case ColumnStyle.CurrencyNonNegative:
				case ColumnStyle.CurrencyPositive:
					return typeof( System.Decimal );

				case ColumnStyle.Double:
				case ColumnStyle.DoubleNonNegative:
				case ColumnStyle.DoublePositive:
				case ColumnStyle.DoubleWithSpin:
				case ColumnStyle.DoubleNonNegativeWithSpin:
				case ColumnStyle.DoublePositiveWithSpin:
					return typeof( System.Double );

				case ColumnStyle.Email:
					return typeof( System.String );

				case ColumnStyle.Integer:
				case ColumnStyle.IntegerNonNegative:
				case ColumnStyle.IntegerPositive:
				case ColumnStyle.IntegerWithSpin:
				case ColumnStyle.IntegerNonNegativeWithSpin:
				case ColumnStyle.IntegerPositiveWithSpin:
					return typeof( System.Int32 );

				case ColumnStyle.Time:
				case ColumnStyle.TimeWithSpin:
					return typeof( System.DateTime );

				case ColumnStyle.TimeZone:
					return typeof( System.TimeZone );
			}
			
			return null;
		}
		#endregion // GetDefaultDataType

		#region GetWeakReferenceTarget

		/// <summary>
		/// A null or dead reference gives null, and so does an InvalidOperationException from
		/// reading it. The target can still be collected between IsAlive and Target, in which case
		/// Target itself returns null.
		/// </summary>
		internal static object GetWeakReferenceTarget( WeakReference weakRef )
		{
			try
			{
				return null == weakRef || ! weakRef.IsAlive ? null : weakRef.Target;
			}
			catch ( InvalidOperationException )
			{
				return null;
			}
		} 

		#endregion // GetWeakReferenceTarget

        #region BuildParentChainStack

        /// <summary>
        /// Pushes the row and then each ancestor, so popping yields the topmost ancestor first and
        /// the row last. For example, for C under B under A, pops return A, B, C. A null row gives
        /// an empty stack.
        /// </summary>
        internal static Stack<UltraGridRow> BuildParentChainStack(UltraGridRow row)
        {
            Stack<UltraGridRow> retVal = new Stack<UltraGridRow>();
            
            for(UltraGridRow curRow = row; curRow != null; curRow = curRow.ParentRow)
                retVal.Push(curRow);

            return retVal;
        }

        #endregion //BuildParentChainStack

        #region IsSameString

        /// <summary>
        /// Case-insensitive comparison in the current culture; two nulls compare equal, and null
        /// differs from any string.
        /// </summary>
        internal static bool IsSameString(string text1, string text2)
        {
            return string.Compare(text1, text2, true, CultureInfo.CurrentCulture) == 0;
        }

        #endregion // IsSameString

        #region IsGroupByRowHotTracking

        /// <summary>
        /// Finds the enclosing group-by row element and applies IsHotTracking with that row's
        /// mouse-over flag. A null input, or no such ancestor, gives false.
        /// </summary>
        internal static bool IsGroupByRowHotTracking( UIElement groupByRowDescendantElem )
        {
            GroupByRowUIElement groupByRowElem = null == groupByRowDescendantElem
                ? null : (GroupByRowUIElement)groupByRowDescendantElem.GetAncestor(typeof(GroupByRowUIElement));

            return null != groupByRowElem ? IsHotTracking( groupByRowElem, groupByRowElem.IsMouseOver ) : false;
        }
        #endregion // IsGroupByRowHotTracking

        #region HtmlEncode

        /// <summary>
        /// Encodes a string to be represented
        /// as a safe html text.
        /// </summary>
        /// <param name="text">The string to encode.</param>
        /// <returns>The encoded string.</returns>
        internal static string HtmlEncode(string text)
        {
            // Null or empty input is returned as it is.
            if (string.IsNullOrEmpty(text))
                return text;

            // The builder is created only at the first character that needs encoding, so text with
            // nothing to encode is returned as the same instance.
            StringBuilder builder = null;

            for (int i = 0; i < text.Length; ++i)
            {
                char ch = text[i];

                string safeChars = null;

                switch (ch)
                {
                    case '<':
                        safeChars = "&lt;";
                        break;
                    case '>':
                        safeChars = "&gt;";
                        break;
                    case '"':
                        safeChars = "&quot;";
                        break;
                    case '&':
                        safeChars = "&amp;";
                        break;
                }

                // Characters 160 to 255 have no named entity here, so they become numeric
                // references, e.g. a no-break space (160) becomes "&#160;". Characters below 160
                // and above 255, other than the four above, pass through unchanged.
                if (null == safeChars && ch >= 160 && ch < 256)
                    safeChars = string.Format("&#{0};", ((int)ch).ToString(CultureInfo.InvariantCulture));

                if (safeChars == null)
                {
                    if (builder != null)
                        builder.Append(ch);
                }
                else
                {
                    // On first use, the unchanged prefix is copied in. For example, with "a<b", at
                    // i = 1 the builder receives "a" and then "&lt;", and "b" is appended
                    // afterwards, giving "a&lt;b".
                    if (builder == null)
                    {
                        builder = new StringBuilder();
                        if (i > 0)
                            builder.Append(text.Substring(0, i));
                    }
                    builder.Append(safeChars);
                }
            } 

            string result = (null != builder) ? builder.ToString() : text;

            return result;
        } 
        #endregion // HtmlEncode

		#region GetGridFromUIElement

		/// <summary>
		/// Uses the element's control when it is a grid; otherwise goes through the layout of the
		/// enclosing data area. element must not be null.
		/// </summary>
		internal static UltraGridBase GetGridFromUIElement( UIElement element )
		{
			UltraGridBase grid = element.Control as UltraGridBase;
			if ( grid != null )
				return grid;

			DataAreaUIElement dataArea = element.GetAncestor( typeof( DataAreaUIElement ) ) as DataAreaUIElement;
			if ( dataArea == null )
				return null;

			UltraGridLayout layout = dataArea.Layout;

			return layout != null ? layout.Grid : null;
		} 
		#endregion // GetGridFromUIElement

		#region CalculateDrawingClipSelfRect

		/// <summary>
		/// An empty clip rectangle falls back to the element's drawing rectangle. Otherwise the
		/// rectangle is adjusted for right-to-left first and then for zooming, in that order.
		/// </summary>
		internal static Rectangle CalculateDrawingClipSelfRect(UIElement element, Rectangle elementClipSelfRect)
		{
			if (elementClipSelfRect.IsEmpty)
				return element.DrawingRect;
			else
			{
				elementClipSelfRect = element.AdjustRectForRightToLeft(elementClipSelfRect);
				elementClipSelfRect = element.AdjustRectForZooming(elementClipSelfRect);
				return elementClipSelfRect;
			}
		}
		#endregion //CalculateDrawingClipSelfRect
	}
}
