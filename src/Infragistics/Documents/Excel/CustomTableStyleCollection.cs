using System;
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	// The custom table styles of a workbook, by name without regard to case.

	/// <summary>
	/// The custom table styles of a workbook.
	/// </summary>
	public sealed class CustomTableStyleCollection : IEnumerable<WorksheetTableStyle>
	{
		#region Member Variables

		private readonly Workbook workbook;
		private readonly List<WorksheetTableStyle> styles = new List<WorksheetTableStyle>();

		#endregion // Member Variables

		#region Constructor

		internal CustomTableStyleCollection( Workbook workbook )
		{
			this.workbook = workbook;
		}

		#endregion // Constructor

		#region Properties

		public int Count
		{
			get { return this.styles.Count; }
		}

		public WorksheetTableStyle this[ int index ]
		{
			get { return this.styles[ index ]; }
		}

		/// <summary>
		/// The custom style of the name (without regard to case); null when there is none.
		/// </summary>
		public WorksheetTableStyle this[ string name ]
		{
			get
			{
				foreach ( WorksheetTableStyle style in this.styles )
				{
					if ( string.Equals( style.Name, name, StringComparison.CurrentCultureIgnoreCase ) )
						return style;
				}

				return null;
			}
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Adds the custom style; its name must not be that of another table style of the workbook.
		/// </summary>
		public void Add( WorksheetTableStyle style )
		{
			if ( style == null )
				throw new ArgumentNullException( "style" );

			if ( !style.IsCustom )
				throw new ArgumentException( Utilities.GetString( "LE_ArgumentException_StandardTableStyleAdded" ), "style" );

			if ( style.Workbook != null || this[ style.Name ] != null )
				throw new ArgumentException( Utilities.GetString( "LE_ArgumentException_TableStyleNameAlreadyExists", style.Name ), "style" );

			this.styles.Add( style );
			style.OnAddedToWorkbook( this.workbook );
		}

		public bool Contains( WorksheetTableStyle style )
		{
			return this.styles.Contains( style );
		}

		public IEnumerator<WorksheetTableStyle> GetEnumerator()
		{
			return this.styles.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		public bool Remove( WorksheetTableStyle style )
		{
			if ( !this.styles.Remove( style ) )
				return false;

			style.OnAddedToWorkbook( null );
			return true;
		}

		#endregion // Methods
	}
}
