using System;
using System.Collections;
using System.Collections.Generic;
using Infragistics.Documents.Core;

namespace Infragistics.Documents.Excel
{
	// The standard table styles, read once and shared by every workbook.

	/// <summary>
	/// The standard table styles.
	/// </summary>
	public sealed class StandardTableStyleCollection : IEnumerable<WorksheetTableStyle>
	{
		#region Static Variables

		/// <summary>
		/// Reads the preset table styles into the list (set by the .xlsx load manager).
		/// </summary>
		internal static Func<List<WorksheetTableStyle>, WorkItem> _InitializeStandardTableStyles;

		private static StandardTableStyleCollection instance;
		private static readonly object instanceLock = new object();

		#endregion // Static Variables

		#region Member Variables

		private readonly List<WorksheetTableStyle> styles;

		#endregion // Member Variables

		#region Constructor

		private StandardTableStyleCollection( List<WorksheetTableStyle> styles )
		{
			this.styles = styles;
		}

		#endregion // Constructor

		// The names of the standard table styles (ECMA-376 Part 1, 18.8.40): TableStyleLight1-21, TableStyleMedium1-28,
		// TableStyleDark1-11.
		private static void AddStandardStyleNames( List<WorksheetTableStyle> styles )
		{
			foreach ( Tuple<string, int> kind in new[] { Tuple.Create( "Light", 21 ), Tuple.Create( "Medium", 28 ), Tuple.Create( "Dark", 11 ) } )
			{
				for ( int i = 1; i <= kind.Item2; i++ )
					styles.Add( new WorksheetTableStyle( "TableStyle" + kind.Item1 + i, false ) );
			}
		}

		#region Properties

		/// <summary>
		/// The standard styles (read when first asked for).
		/// </summary>
		internal static StandardTableStyleCollection Instance
		{
			get
			{
				lock ( instanceLock )
				{
					if ( instance == null )
					{
						List<WorksheetTableStyle> styles = new List<WorksheetTableStyle>();

						if ( _InitializeStandardTableStyles != null )
						{
							WorkItem workItem = _InitializeStandardTableStyles( styles );
							if ( workItem != null )
								WorkItemScheduler.Synchronous().Execute( workItem );
						}

						// The preset table styles document is not shipped: the standard styles are there by name (a file
						// names the style; a spreadsheet program draws it from its own definition), without formats.
						if ( styles.Count == 0 )
							StandardTableStyleCollection.AddStandardStyleNames( styles );

						instance = new StandardTableStyleCollection( styles );
					}

					return instance;
				}
			}
		}

		public int Count
		{
			get { return this.styles.Count; }
		}

		public WorksheetTableStyle this[ int index ]
		{
			get { return this.styles[ index ]; }
		}

		/// <summary>
		/// The standard style of the name (without regard to case); null when there is none.
		/// </summary>
		public WorksheetTableStyle this[ string name ]
		{
			get
			{
				foreach ( WorksheetTableStyle style in this.styles )
				{
					if ( string.Equals( style.Name, name, StringComparison.OrdinalIgnoreCase ) )
						return style;
				}

				return null;
			}
		}

		#endregion // Properties

		#region Methods

		public IEnumerator<WorksheetTableStyle> GetEnumerator()
		{
			return this.styles.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		#endregion // Methods
	}
}
