using System;
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	// The data validation rules of a worksheet, each with the regions it applies to, in the order they were added.

	/// <summary>
	/// The data validation rules of a worksheet and the cells each applies to.
	/// </summary>
	public class DataValidationRuleCollection : IEnumerable<KeyValuePair<DataValidationRule, WorksheetReferenceCollection>>
	{
		#region Member Variables

		private readonly Worksheet worksheet;
		private readonly List<KeyValuePair<DataValidationRule, WorksheetReferenceCollection>> rules =
			new List<KeyValuePair<DataValidationRule, WorksheetReferenceCollection>>();

		#endregion // Member Variables

		#region Constructor

		internal DataValidationRuleCollection( Worksheet worksheet )
		{
			this.worksheet = worksheet;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The number of rules.
		/// </summary>
		public int Count
		{
			get { return this.rules.Count; }
		}

		/// <summary>
		/// The worksheet the rules belong to.
		/// </summary>
		public Worksheet Worksheet
		{
			get { return this.worksheet; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Adds a rule with the cells it applies to (as read from a file); a rule added again gets the new cells.
		/// </summary>
		internal void AddInternal( DataValidationRule rule, WorksheetReferenceCollection references )
		{
			if ( rule == null )
				throw new ArgumentNullException( "rule" );

			int index = this.IndexOf( rule );
			KeyValuePair<DataValidationRule, WorksheetReferenceCollection> entry =
				new KeyValuePair<DataValidationRule, WorksheetReferenceCollection>( rule, references );

			if ( index >= 0 )
				this.rules[ index ] = entry;
			else
				this.rules.Add( entry );

			rule.OnAddedToCollection( this );
		}

		/// <summary>
		/// Whether a rule applies to all the cells of the region.
		/// </summary>
		internal bool Contains( WorksheetRegionAddress regionAddress )
		{
			return this.FindRule( regionAddress ) != null;
		}

		/// <summary>
		/// The first rule that applies to all the cells of the region, or null.
		/// </summary>
		internal DataValidationRule FindRule( WorksheetRegionAddress regionAddress )
		{
			foreach ( KeyValuePair<DataValidationRule, WorksheetReferenceCollection> entry in this.rules )
			{
				if ( entry.Value == null )
					continue;

				foreach ( WorksheetRegionAddress region in entry.Value.Regions )
				{
					if ( region.Contains( regionAddress ) )
						return entry.Key;
				}
			}

			return null;
		}

		public IEnumerator<KeyValuePair<DataValidationRule, WorksheetReferenceCollection>> GetEnumerator()
		{
			return this.rules.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		/// <summary>
		/// Removes the rule; false when it is not in the collection.
		/// </summary>
		public bool Remove( DataValidationRule rule )
		{
			int index = this.IndexOf( rule );
			if ( index < 0 )
				return false;

			this.rules.RemoveAt( index );
			return true;
		}

		private int IndexOf( DataValidationRule rule )
		{
			for ( int i = 0; i < this.rules.Count; i++ )
			{
				if ( this.rules[ i ].Key == rule )
					return i;
			}

			return -1;
		}

		#endregion // Methods
	}
}
