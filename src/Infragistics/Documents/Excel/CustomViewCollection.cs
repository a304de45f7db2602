using System;
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	// The custom views of a workbook in the order they were added, found by their identifier.

	/// <summary>
	/// The custom views of a workbook.
	/// </summary>
	public class CustomViewCollection : IEnumerable<CustomView>
	{
		#region Member Variables

		private readonly Workbook workbook;
		private readonly List<CustomView> items = new List<CustomView>();

		#endregion // Member Variables

		#region Constructor

		internal CustomViewCollection( Workbook workbook )
		{
			this.workbook = workbook;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The number of custom views.
		/// </summary>
		public int Count
		{
			get { return this.items.Count; }
		}

		/// <summary>
		/// The custom view with the identifier, or null.
		/// </summary>
		public CustomView this[ Guid id ]
		{
			get
			{
				foreach ( CustomView view in this.items )
				{
					if ( view.Id == id )
						return view;
				}

				return null;
			}
		}

		/// <summary>
		/// The workbook the custom views belong to.
		/// </summary>
		public Workbook Workbook
		{
			get { return this.workbook; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Adds a view with the name, which keeps the print options and the hidden rows and columns of the worksheets
		/// when they are set.
		/// </summary>
		internal CustomView Add( string name, bool savePrintOptions, bool saveHiddenRowsAndColumns )
		{
			CustomView customView = new CustomView( this.workbook, savePrintOptions, saveHiddenRowsAndColumns );
			customView.Name = name;
			this.Add( customView );
			return customView;
		}

		internal void Add( CustomView customView )
		{
			if ( customView == null )
				throw new ArgumentNullException( "customView" );

			this.items.Add( customView );
		}

		public IEnumerator<CustomView> GetEnumerator()
		{
			return this.items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		#endregion // Methods
	}
}
