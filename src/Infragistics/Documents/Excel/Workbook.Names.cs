using System;
using System.Collections.Generic;

using Infragistics.Documents.Excel.Collections;

namespace Infragistics.Documents.Excel
{
	// The defined names of the workbook.
	public partial class Workbook
	{
		#region Member Variables

		private NamedReferenceCollection namedReferences;
		private List<NamedReference> hiddenNamedReferences;

		#endregion // Member Variables

		#region Methods

		/// <summary>
		/// Finds the defined name (visible or hidden) of the scope with the text, without regard to case; a null scope
		/// is the workbook. Null when there is none.
		/// </summary>
		internal NamedReferenceBase GetNormalNamedItem( string name, object scope )
		{
			if ( name == null )
				return null;

			if ( scope == null )
				scope = this;

			if ( this.namedReferences != null )
			{
				foreach ( NamedReference namedReference in this.namedReferences )
				{
					if ( namedReference.Scope == scope && String.Equals( namedReference.Name, name, StringComparison.CurrentCultureIgnoreCase ) )
						return namedReference;
				}
			}

			if ( this.hiddenNamedReferences != null )
			{
				foreach ( NamedReference namedReference in this.hiddenNamedReferences )
				{
					if ( namedReference.Scope == scope && String.Equals( namedReference.Name, name, StringComparison.CurrentCultureIgnoreCase ) )
						return namedReference;
				}
			}

			return null;
		}

		#endregion // Methods

		#region Properties

		/// <summary>
		/// Gets the defined names of the workbook that the user sees.
		/// </summary>
		public NamedReferenceCollection NamedReferences
		{
			get
			{
				if ( this.namedReferences == null )
					this.namedReferences = new NamedReferenceCollection( this );

				return this.namedReferences;
			}
		}

		internal bool HasNamedReferences
		{
			get { return this.namedReferences != null && this.namedReferences.Count > 0; }
		}

		/// <summary>
		/// The hidden names the workbook keeps for its own use (the filter database of a sheet, the hidden rows and
		/// columns of custom views, ...).
		/// </summary>
		internal List<NamedReference> HiddenNamedReferences
		{
			get
			{
				if ( this.hiddenNamedReferences == null )
					this.hiddenNamedReferences = new List<NamedReference>();

				return this.hiddenNamedReferences;
			}
		}

		internal bool HasHiddenNamedReferences
		{
			get { return this.hiddenNamedReferences != null && this.hiddenNamedReferences.Count > 0; }
		}

		#endregion // Properties
	}
}
