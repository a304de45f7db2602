using System;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinScrollBar
{
	/// <summary>
	/// A run-time KeyActionMapping object. Used by <see cref="ScrollBarKeyActionMappings"/>
	/// </summary>
	/// <seealso cref="ScrollBarKeyActionMappings"/>
	public class ScrollBarKeyActionMapping : KeyActionMappingBase
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public ScrollBarKeyActionMapping( Keys keyCode, ScrollBarAction actionCode, ScrollBarState stateDisallowed, ScrollBarState stateRequired, SpecialKeys specialKeysDisallowed, SpecialKeys specialKeysRequired ) : base( keyCode, actionCode, (long) stateDisallowed, (long) stateRequired, specialKeysDisallowed, specialKeysRequired )
		{

		}

		#region ActionCode

		/// <summary>
		/// Gets or sets the ActionCode for this mapping.
		/// </summary>
		public new ScrollBarAction ActionCode
		{
			get { return (ScrollBarAction) base.ActionCode; }
			set { base.ActionCode = value; }
		}

		#endregion ActionCode

		#region StateDisallowed

		/// <summary>
		/// Gets or sets the StateDisallowed for this mapping.
		/// </summary>
		public new ScrollBarState StateDisallowed
		{
			// The base stores state as a long. The cast back assumes the stored value came from a
			// ScrollBarState.
			get { return (ScrollBarState) base.StateDisallowed; }
			set { base.StateDisallowed = (long) value; }
		}

		#endregion StateDisallowed

		#region StateRequired

		/// <summary>
		/// Gets or sets the StateRequired for this mapping.
		/// </summary>
		public new ScrollBarState StateRequired
		{
			get { return (ScrollBarState) base.StateRequired; }
			set { base.StateRequired = (long) value; }
		}

		#endregion StateRequired
	}

	/// <summary>
	/// A strongly typed collection of KeyActionMapping objects.
	/// </summary>
	public class ScrollBarKeyActionMappings : KeyActionMappingsBase
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public ScrollBarKeyActionMappings() : base( Enum.GetValues( typeof(ScrollBarAction) ).Length )
		{
		}

		/// <summary>
		/// Used to load the list with the default mapping entries. Typically called from the constructor.
		/// </summary>
		public override void LoadDefaultMappings()
		{
			// Every default is blocked while the thumb is being dragged or while Alt is held, and
			// none requires a state or modifier. Left and Up both map to SmallDecrement, and Right
			// and Down to SmallIncrement, so one table serves both orientations.
			ScrollBarKeyActionMapping[] defaultMappings = new ScrollBarKeyActionMapping[] 
			{
				new ScrollBarKeyActionMapping( Keys.Left, ScrollBarAction.SmallDecrement, ScrollBarState.ThumbDrag, ScrollBarState.None, SpecialKeys.Alt, SpecialKeys.None ),
				new ScrollBarKeyActionMapping( Keys.Right, ScrollBarAction.SmallIncrement, ScrollBarState.ThumbDrag, ScrollBarState.None, SpecialKeys.Alt, SpecialKeys.None ),
				new ScrollBarKeyActionMapping( Keys.Up, ScrollBarAction.SmallDecrement, ScrollBarState.ThumbDrag, ScrollBarState.None, SpecialKeys.Alt, SpecialKeys.None ),
				new ScrollBarKeyActionMapping( Keys.Down, ScrollBarAction.SmallIncrement, ScrollBarState.ThumbDrag, ScrollBarState.None, SpecialKeys.Alt, SpecialKeys.None ),
				new ScrollBarKeyActionMapping( Keys.PageUp, ScrollBarAction.LargeDecrement, ScrollBarState.ThumbDrag, ScrollBarState.None, SpecialKeys.Alt, SpecialKeys.None ),
				new ScrollBarKeyActionMapping( Keys.PageDown, ScrollBarAction.LargeIncrement, ScrollBarState.ThumbDrag, ScrollBarState.None, SpecialKeys.Alt, SpecialKeys.None ),
				new ScrollBarKeyActionMapping( Keys.Home, ScrollBarAction.First, ScrollBarState.ThumbDrag, ScrollBarState.None, SpecialKeys.Alt, SpecialKeys.None ),
				new ScrollBarKeyActionMapping( Keys.End, ScrollBarAction.Last, ScrollBarState.ThumbDrag, ScrollBarState.None, SpecialKeys.Alt, SpecialKeys.None )
			};
			// Entries are appended in array order.
			for ( int i = 0; i < defaultMappings.Length; i++ )
				this.Add( defaultMappings[i] );
		}

		/// <summary>
		/// Gets the mapping object at the specific index.
		/// </summary>
		new public ScrollBarKeyActionMapping this[ int index ]
		{
			get
			{
				// The getter and setter both run VerifyMappingsAreLoaded before touching the list,
				// as GetEnumerator does. Any new accessor should do the same.
				this.VerifyMappingsAreLoaded();
				return (ScrollBarKeyActionMapping) this.GetItem( index );
			}
			set 
			{
				this.VerifyMappingsAreLoaded();
				this.List[ index ] = value;
			}
		}

		/// <summary>
		/// Copies the elements of the KeyActionMappingsBase to an Array, starting at a particular Array index.
		/// </summary>
		/// <param name="array">The Array that is the destination of the elements copied from KeyActionMappingsBase. The Array must have zero-based indexing.</param>
		/// <param name="arrayIndex">The zero-based index in array at which copying begins.</param>
		public void CopyTo( ScrollBarKeyActionMapping[] array, int arrayIndex )
		{
			// This only narrows the array type. Copying is done by the base.
			base.CopyTo( array, arrayIndex );
		}

		/// <summary>
		/// For internal use in the Infragistics infrastructure
		/// </summary>
		new public ScrollBarKeyActionMappingEnumerator GetEnumerator()
		{
			this.VerifyMappingsAreLoaded();
			return new ScrollBarKeyActionMappingEnumerator( this );
		}

		/// <summary>
		/// Creates the <see cref="ActionStateMappingsCollection"/> used in the verification of mappings.
		/// </summary>
		protected override KeyActionMappingsBase.ActionStateMappingsCollection CreateActionStateMappingsCollection()
		{
			// Each action is listed with its disallowed and required states. Every entry here uses
			// ThumbDrag disallowed and None required, matching LoadDefaultMappings. An action
			// added to the defaults needs a matching entry here.
			KeyActionMappingsBase.ActionStateMapping[] actionKeys = new KeyActionMappingsBase.ActionStateMapping[] 
			{
				new KeyActionMappingsBase.ActionStateMapping( ScrollBarAction.SmallDecrement, (long) ScrollBarState.ThumbDrag, (long) ScrollBarState.None ),
				new KeyActionMappingsBase.ActionStateMapping( ScrollBarAction.SmallIncrement, (long) ScrollBarState.ThumbDrag, (long) ScrollBarState.None ),
				new KeyActionMappingsBase.ActionStateMapping( ScrollBarAction.LargeDecrement, (long) ScrollBarState.ThumbDrag, (long) ScrollBarState.None ),
				new KeyActionMappingsBase.ActionStateMapping( ScrollBarAction.LargeIncrement, (long) ScrollBarState.ThumbDrag, (long) ScrollBarState.None ),
				new KeyActionMappingsBase.ActionStateMapping( ScrollBarAction.First, (long) ScrollBarState.ThumbDrag, (long) ScrollBarState.None ),
				new KeyActionMappingsBase.ActionStateMapping( ScrollBarAction.Last, (long) ScrollBarState.ThumbDrag, (long) ScrollBarState.None ),
			};

			return new KeyActionMappingsBase.ActionStateMappingsCollection( actionKeys );
		}	

		/// <summary>
        /// Typed enumerator for ScrollBarKeyActionMappings
		/// </summary>
		public class ScrollBarKeyActionMappingEnumerator : DisposableObjectEnumeratorBase
		{
			/// <summary>
			/// Constructor
			/// </summary>
			public ScrollBarKeyActionMappingEnumerator( ScrollBarKeyActionMappings mappings ) : base ( mappings )
			{
			}

			/// <summary>
			/// Typed version of Enumerator.Current
			/// </summary>
			public ScrollBarKeyActionMapping Current
			{
				get
				{
					// The untyped Current is cast directly. An item that is not a
					// ScrollBarKeyActionMapping throws InvalidCastException here.
					return (ScrollBarKeyActionMapping) ((System.Collections.IEnumerator) this).Current;
				}
			}

		}
	}
}
