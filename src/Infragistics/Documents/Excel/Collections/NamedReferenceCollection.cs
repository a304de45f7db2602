using System;
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Collections
{
	/// <summary>
	/// The defined names of a workbook, in the order they were added.
	/// </summary>
	public sealed class NamedReferenceCollection : IEnumerable<NamedReference>
	{
		#region Member Variables

		private readonly Workbook workbook;
		private readonly List<NamedReference> items = new List<NamedReference>();

		#endregion // Member Variables

		#region Constructor

		internal NamedReferenceCollection( Workbook workbook )
		{
			this.workbook = workbook;
		}

		#endregion // Constructor

		#region Methods

		/// <summary>
		/// Adds a name of the given scope (the workbook, or a worksheet of it) with the formula, read in the workbook's
		/// cell reference mode.
		/// </summary>
		public NamedReference Add( string name, string formula, object scope = null )
		{
			if ( scope == null )
				scope = this.workbook;

			NamedReference namedReference = new NamedReference( this, scope );
			namedReference.IsInitializing = true;
			namedReference.Name = name;
			namedReference.SetFormula( formula );
			namedReference.IsInitializing = false;

			this.AddInternal( namedReference );
			return namedReference;
		}

		/// <summary>
		/// Adds a name made elsewhere (read from a file); a name of the same text and scope must not be there yet.
		/// </summary>
		internal void AddInternal( NamedReference namedReference )
		{
			if ( namedReference == null )
				throw new ArgumentNullException( "namedReference" );

			if ( this.Find( namedReference.Name, namedReference.Scope ) != null )
				throw new ArgumentException( Utilities.GetString( "LE_ArgumentException_NamedReferenceNameAlreadyExists", namedReference.Name ), "namedReference" );

			this.items.Add( namedReference );
			namedReference.OnAddedToCollection();
		}

		/// <summary>
		/// Removes all names.
		/// </summary>
		public void Clear()
		{
			this.items.Clear();
		}

		/// <summary>
		/// Whether the name is in the collection.
		/// </summary>
		public bool Contains( NamedReference namedReference )
		{
			return this.items.Contains( namedReference );
		}

		/// <summary>
		/// Finds the name of the workbook's scope with the text (without regard to case); null when there is none.
		/// </summary>
		public NamedReference Find( string name )
		{
			return this.Find( name, this.workbook );
		}

		/// <summary>
		/// Finds the name of the worksheet's scope with the text (without regard to case); null when there is none.
		/// </summary>
		public NamedReference Find( string name, Worksheet worksheetScope )
		{
			return this.Find( name, (object)worksheetScope );
		}

		private NamedReference Find( string name, object scope )
		{
			if ( name == null )
				return null;

			foreach ( NamedReference namedReference in this.items )
			{
				if ( namedReference.Scope == scope &&
					String.Equals( namedReference.Name, name, StringComparison.CurrentCultureIgnoreCase ) )
				{
					return namedReference;
				}
			}

			return null;
		}

		/// <summary>
		/// Gets an enumerator of the names.
		/// </summary>
		public IEnumerator<NamedReference> GetEnumerator()
		{
			return this.items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		/// <summary>
		/// Removes the name; false when it is not in the collection.
		/// </summary>
		public bool Remove( NamedReference namedReference )
		{
			return this.items.Remove( namedReference );
		}

		#endregion // Methods

		#region Properties

		/// <summary>
		/// Gets the number of names.
		/// </summary>
		public int Count
		{
			get { return this.items.Count; }
		}

		/// <summary>
		/// Gets the name at the index.
		/// </summary>
		public NamedReference this[ int index ]
		{
			get { return this.items[ index ]; }
		}

		internal Workbook Workbook
		{
			get { return this.workbook; }
		}

		#endregion // Properties
	}
}
