using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization
{
	// Used by the external link part manager, the defined names of external workbooks, the .xls records and the
	// multi-sheet external calc reference: the file name a workbook reference names, the workbook whose
	// formulas hold it, and the names defined in the referenced workbook.
	internal abstract partial class WorkbookReferenceBase
	{
		#region Member Variables

		private readonly List<NamedReferenceBase> namedReferences = new List<NamedReferenceBase>();

		#endregion // Member Variables

		#region Properties

		/// <summary>
		/// Gets the file name of the referenced workbook (null when the reference names no file).
		/// </summary>
		public virtual string FileName
		{
			get { return null; }
		}

		/// <summary>
		/// Gets the workbook whose formulas hold the reference.
		/// </summary>
		public abstract Workbook TargetWorkbook { get; }

		/// <summary>
		/// Gets the names defined in the referenced workbook that formulas use, in the order they were added.
		/// </summary>
		public IList<NamedReferenceBase> NamedReferences
		{
			get { return this.namedReferences; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Gets the name of the referenced workbook with the name and scope (the workbook reference, or a worksheet
		/// reference of it); a new one is added when there is none and createIfMissing is true, else null.
		/// </summary>
		public virtual NamedReferenceBase GetNamedReference( string name, object scope, bool createIfMissing )
		{
			foreach ( NamedReferenceBase namedReference in this.namedReferences )
			{
				if ( namedReference.Scope == scope &&
					String.Equals( namedReference.Name, name, StringComparison.CurrentCultureIgnoreCase ) )
					return namedReference;
			}

			if ( createIfMissing == false )
				return null;

			NamedReferenceBase newReference = this.CreateNamedReference( name, scope );
			this.namedReferences.Add( newReference );
			return newReference;
		}

		/// <summary>
		/// Makes a name of the referenced workbook known only by its text and scope.
		/// </summary>
		protected virtual NamedReferenceBase CreateNamedReference( string name, object scope )
		{
			return new NamedReferenceUnconnected( name, scope );
		}

		/// <summary>
		/// Adds a name to the names of the referenced workbook (the save numbers the names in this order).
		/// </summary>
		public void AddNamedReference( NamedReferenceBase namedReference )
		{
			this.namedReferences.Add( namedReference );
		}

		/// <summary>
		/// Removes all the names (the save builds the list of the workbook's own names anew).
		/// </summary>
		public void ClearNamedReferences()
		{
			this.namedReferences.Clear();
		}

		#endregion // Methods
	}
}
