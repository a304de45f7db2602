using System;

namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>
	/// A list of mappings that determine the action taken by the TrackBar control when a certain key combination is pressed.
	/// </summary>
	public class TrackBarKeyActionMappings : KeyActionMappingsBase
	{
		/// <summary>
		/// Returns a new ActionStateMappingCollection instance.
		/// </summary>
		/// <returns></returns>
		/// <remarks>
		/// <para class="body">Every mapping collection for a custom editor must implement this method in order to determine which of its action codes need to
		/// be validated with respect to the the TrackBarState enumeration. For each member as TrackBarKeyActionMapping where the ActionCode
		/// property is valid with respect to the TrackBarState, an ActionStateMapping object must either be added to the 
		/// KeyActionMappingBase.ActionStateMappingsCollection that this method returns, or manually to the collection in cases where it
		/// the ActionCode property must be changed in order to determine whether a mapping should exist. 
		/// </para>
		/// </remarks>
		protected override ActionStateMappingsCollection CreateActionStateMappingsCollection()
		{
			// Only the four step actions carry a nonzero disallowed state here. First and Last
			// carry none, so the collection never blocks them on state. Keep this table in step
			// with the TrackBarAction values that LoadDefaultMappings uses.
			ActionStateMapping[ ] actionStateMapping = new ActionStateMapping[ 6 ]
				{
					new ActionStateMapping(TrackBarAction.SmallDecrement, 8L, 0L),
					new ActionStateMapping(TrackBarAction.SmallIncrement, 8L, 0L),
					new ActionStateMapping(TrackBarAction.LargeDecrement, 8L, 0L),
					new ActionStateMapping(TrackBarAction.LargeIncrement, 8L, 0L),
					new ActionStateMapping(TrackBarAction.First, 0L, 0L),
					new ActionStateMapping(TrackBarAction.Last, 0L, 0L)
				};
			return new ActionStateMappingsCollection(actionStateMapping);
		}

		/// <summary>
		/// Initializes a new instance of the TrackBarKeyActionMappings class.
		/// </summary>
		public TrackBarKeyActionMappings() : base(Enum.GetValues(typeof(TrackBarAction)).Length) { }

		/// <summary>
		/// Adds a set of default KeyActionMapping objects to the collection.
		/// </summary>
		/// <remarks>
		/// This method is called the first time that an object in the colllection is referenced from the Indexer. The Indexer will automatically cast the object to the type that matches the editor to which the collection applies. The specific types of KeyActionMapping objects added during this method must also match the editor.
		/// </remarks>
		public override void LoadDefaultMappings()
		{			
			// The first sixteen entries require NullValue plus one orientation, so while no value
			// is set every listed key jumps straight to First or Last. The last sixteen disallow
			// NullValue and step or jump from the current value. Every entry disallows Alt, so Alt
			// with any of these keys is never handled here.
			TrackBarKeyActionMapping[] defaults = new TrackBarKeyActionMapping[] 
			{
				// Horizontal settings.
				//
				new TrackBarKeyActionMapping( 
					System.Windows.Forms.Keys.Left, 
					TrackBarAction.Last, 
					0, 
					TrackBarState.Horizontal | TrackBarState.NullValue, 
					SpecialKeys.Alt, 
					0 ),

				new TrackBarKeyActionMapping(
					System.Windows.Forms.Keys.Up, 
					TrackBarAction.Last, 
					0, 
					TrackBarState.Horizontal | TrackBarState.NullValue, 
					SpecialKeys.Alt, 
					0 ),

				new TrackBarKeyActionMapping(
					System.Windows.Forms.Keys.Right, 
					TrackBarAction.First, 
					0, 
					TrackBarState.Horizontal | TrackBarState.NullValue, 
					SpecialKeys.Alt, 
					0 ),

				new TrackBarKeyActionMapping( 
					System.Windows.Forms.Keys.Down, 
					TrackBarAction.First, 
					0, 
					TrackBarState.Horizontal | TrackBarState.NullValue, 
					SpecialKeys.Alt, 
					0 ),

				new TrackBarKeyActionMapping( 
					System.Windows.Forms.Keys.Next, 
					TrackBarAction.First, 
					0, 
					TrackBarState.Horizontal | TrackBarState.NullValue, 
					SpecialKeys.Alt, 
					0 ),

				new TrackBarKeyActionMapping( 
					System.Windows.Forms.Keys.Prior, 
					TrackBarAction.Last, 
					0, 
					TrackBarState.Horizontal | TrackBarState.NullValue, 
					SpecialKeys.Alt, 
					0 ),

				new TrackBarKeyActionMapping( 
					System.Windows.Forms.Keys.Home, 
					TrackBarAction.First, 
					0, 
					TrackBarState.Horizontal | TrackBarState.NullValue, 
					SpecialKeys.Alt, 
					0 ),

				new TrackBarKeyActionMapping( 
					System.Windows.Forms.Keys.End, 
					TrackBarAction.Last, 
					0, 
					TrackBarState.Horizontal | TrackBarState.NullValue, 
					SpecialKeys.Alt, 
					0 ),

				// Vertical settings.
				//
				new TrackBarKeyActionMapping( 
					System.Windows.Forms.Keys.Left, 
					TrackBarAction.First, 
					0, 
					TrackBarState.Vertical | TrackBarState.NullValue, 
					SpecialKeys.Alt, 
					0 ),

				new TrackBarKeyActionMapping( 
					System.Windows.Forms.Keys.Up, 
					TrackBarAction.First, 
					0, 
					TrackBarState.Vertical | TrackBarState.NullValue, 
					SpecialKeys.Alt, 
					0 ),

				new TrackBarKeyActionMapping(
					System.Windows.Forms.Keys.Right, 
					TrackBarAction.Last, 
					0, 
					TrackBarState.Vertical | TrackBarState.NullValue, 
					SpecialKeys.Alt, 
					0 ),

				new TrackBarKeyActionMapping( 
					System.Windows.Forms.Keys.Down, 
					TrackBarAction.Last, 
					0, 
					TrackBarState.Vertical | TrackBarState.NullValue, 
					SpecialKeys.Alt, 
					0 ),

				new TrackBarKeyActionMapping( 
					System.Windows.Forms.Keys.Next, 
					TrackBarAction.Last, 
					0, 
					TrackBarState.Vertical | TrackBarState.NullValue, 
					SpecialKeys.Alt, 
					0 ),

				new TrackBarKeyActionMapping( 
					System.Windows.Forms.Keys.Prior, 
					TrackBarAction.First, 
					0, 
					TrackBarState.Vertical | TrackBarState.NullValue, 
					SpecialKeys.Alt, 
					0 ),

				new TrackBarKeyActionMapping( 
					System.Windows.Forms.Keys.Home, 
					TrackBarAction.Last, 
					0, 
					TrackBarState.Vertical | TrackBarState.NullValue, 
					SpecialKeys.Alt, 
					0 ),

				new TrackBarKeyActionMapping( 
					System.Windows.Forms.Keys.End, 
					TrackBarAction.First, 
					0, 
					TrackBarState.Vertical | TrackBarState.NullValue, 
					SpecialKeys.Alt, 
					0 ),

				// Horizontal settings.
				//
				new TrackBarKeyActionMapping( 
					System.Windows.Forms.Keys.Left, 
					TrackBarAction.SmallDecrement,
					TrackBarState.NullValue,
					TrackBarState.Horizontal, 
					SpecialKeys.Alt, 
					0 ),

				new TrackBarKeyActionMapping(
					System.Windows.Forms.Keys.Up, 
					TrackBarAction.SmallDecrement,
					TrackBarState.NullValue,
					TrackBarState.Horizontal, 
					SpecialKeys.Alt, 
					0 ),

				new TrackBarKeyActionMapping(
					System.Windows.Forms.Keys.Right, 
					TrackBarAction.SmallIncrement,
					TrackBarState.NullValue,
					TrackBarState.Horizontal, 
					SpecialKeys.Alt, 
					0 ),

				new TrackBarKeyActionMapping( 
					System.Windows.Forms.Keys.Down, 
					TrackBarAction.SmallIncrement,
					TrackBarState.NullValue,
					TrackBarState.Horizontal, 
					SpecialKeys.Alt, 
					0 ),

				new TrackBarKeyActionMapping( 
					System.Windows.Forms.Keys.Next, 
					TrackBarAction.LargeIncrement,
					TrackBarState.NullValue,
					TrackBarState.Horizontal, 
					SpecialKeys.Alt, 
					0 ),

				new TrackBarKeyActionMapping( 
					System.Windows.Forms.Keys.Prior, 
					TrackBarAction.LargeDecrement,
					TrackBarState.NullValue,
					TrackBarState.Horizontal, 
					SpecialKeys.Alt, 
					0 ),

				new TrackBarKeyActionMapping( 
					System.Windows.Forms.Keys.Home, 
					TrackBarAction.First,
					TrackBarState.NullValue,
					TrackBarState.Horizontal, 
					SpecialKeys.Alt, 
					0 ),

				new TrackBarKeyActionMapping( 
					System.Windows.Forms.Keys.End, 
					TrackBarAction.Last,
					TrackBarState.NullValue,
					TrackBarState.Horizontal, 
					SpecialKeys.Alt, 
					0 ),

				// Vertical settings.
				//
				new TrackBarKeyActionMapping( 
					System.Windows.Forms.Keys.Left, 
					TrackBarAction.SmallIncrement,
					TrackBarState.NullValue,
					TrackBarState.Vertical, 
					SpecialKeys.Alt, 
					0 ),

				new TrackBarKeyActionMapping(
					System.Windows.Forms.Keys.Up, 
					TrackBarAction.SmallIncrement,
					TrackBarState.NullValue,
					TrackBarState.Vertical, 
					SpecialKeys.Alt, 
					0 ),

				new TrackBarKeyActionMapping(
					System.Windows.Forms.Keys.Right, 
					TrackBarAction.SmallDecrement,
					TrackBarState.NullValue,
					TrackBarState.Vertical, 
					SpecialKeys.Alt, 
					0 ),

				new TrackBarKeyActionMapping( 
					System.Windows.Forms.Keys.Down, 
					TrackBarAction.SmallDecrement,
					TrackBarState.NullValue,
					TrackBarState.Vertical, 
					SpecialKeys.Alt, 
					0 ),

				new TrackBarKeyActionMapping( 
					System.Windows.Forms.Keys.Next, 
					TrackBarAction.LargeDecrement,
					TrackBarState.NullValue,
					TrackBarState.Vertical, 
					SpecialKeys.Alt, 
					0 ),

				new TrackBarKeyActionMapping( 
					System.Windows.Forms.Keys.Prior, 
					TrackBarAction.LargeIncrement,
					TrackBarState.NullValue,
					TrackBarState.Vertical, 
					SpecialKeys.Alt, 
					0 ),

				new TrackBarKeyActionMapping( 
					System.Windows.Forms.Keys.Home, 
					TrackBarAction.Last,
					TrackBarState.NullValue,
					TrackBarState.Vertical, 
					SpecialKeys.Alt, 
					0 ),

				new TrackBarKeyActionMapping( 
					System.Windows.Forms.Keys.End, 
					TrackBarAction.First,
					TrackBarState.NullValue,
					TrackBarState.Vertical, 
					SpecialKeys.Alt, 
					0 ),
			};
			// Mappings are added in array order, so when several entries match, their relative
			// order is this one.
			for ( int i = 0; i < defaults.Length; i++ )
				this.Add( defaults[i] );		
		}

		/// <summary>
		/// The TrackBarKeyActionMapping object at the specified index.
		/// </summary>
		/// <remarks>
		/// <p class="body">This indexer will force the creation of the default mappings if they do not already exist.</p>
		/// </remarks>
		public new TrackBarKeyActionMapping this[ int index ]
		{
			get 
			{ 
				// The first access loads the default mappings, so reading or writing by index
				// never sees an unloaded list.
				this.VerifyMappingsAreLoaded(); 
				return (TrackBarKeyActionMapping)this.GetItem( index ); 
			}
			set 
			{ 
				// Defaults load before the write so the index refers to the same list a reader
				// would see.
				this.VerifyMappingsAreLoaded(); 
				this.List[ index ] = value; 
			}
		}

		/// <summary>
		/// Copies the collection items to an array of TrackBarKeyActionMapping objects.
		/// </summary>
		/// <param name="array"></param>
		/// <param name="arrayIndex"></param>
		public new void CopyTo( TrackBarKeyActionMapping[] array, int arrayIndex )
		{
			base.CopyTo( array, arrayIndex );
		}
	}	
}
