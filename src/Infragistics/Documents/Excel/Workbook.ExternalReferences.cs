using System;
using System.Collections.Generic;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel
{
	// The other workbooks, OLE objects and DDE conversations the workbook's formulas link to, one reference each,
	// in the order they were added (the order the save numbers the external link parts in).
	public partial class Workbook
	{
		#region Member Variables

		private Dictionary<string, WorkbookReferenceBase> externalWorkbooks;

		#endregion // Member Variables

		#region ExternalWorkbooks

		/// <summary>
		/// The references to other workbooks, OLE objects and DDE conversations by their key; null when there is none.
		/// </summary>
		internal Dictionary<string, WorkbookReferenceBase> ExternalWorkbooks
		{
			get { return this.externalWorkbooks; }
		}

		#endregion // ExternalWorkbooks

		#region GetWorkbookReference

		/// <summary>
		/// Gets the reference to the workbook of the file name (this workbook when the name is empty), added when there
		/// is none.
		/// </summary>
		internal WorkbookReferenceBase GetWorkbookReference( string fileName )
		{
			if ( String.IsNullOrEmpty( fileName ) )
				return this.CurrentWorkbookReference;

			return this.GetExternalReference( fileName, () => new ExternalWorkbookReference( fileName, this ) );
		}

		/// <summary>
		/// Gets the reference to the OLE object of the program id and link, added when there is none.
		/// </summary>
		internal OleLinkWorkbookReference GetOleWorkbookReference( string progId, Uri objectLink )
		{
			string key = "OLE|" + progId + "|" + ( objectLink == null ? String.Empty : objectLink.OriginalString );
			return (OleLinkWorkbookReference)this.GetExternalReference( key, () => new OleLinkWorkbookReference( progId, objectLink, this ) );
		}

		/// <summary>
		/// Gets the reference to the DDE conversation of the topic and service, added when there is none.
		/// </summary>
		internal DdeLinkWorkbookReference GetDdeWorkbookReference( string topic, string service )
		{
			string key = "DDE|" + service + "|" + topic;
			return (DdeLinkWorkbookReference)this.GetExternalReference( key, () => new DdeLinkWorkbookReference( service, topic, this ) );
		}

		private WorkbookReferenceBase GetExternalReference( string key, Func<WorkbookReferenceBase> create )
		{
			if ( this.externalWorkbooks == null )
				this.externalWorkbooks = new Dictionary<string, WorkbookReferenceBase>( StringComparer.CurrentCultureIgnoreCase );

			WorkbookReferenceBase reference;
			if ( this.externalWorkbooks.TryGetValue( key, out reference ) == false )
			{
				reference = create();
				this.externalWorkbooks.Add( key, reference );
			}

			return reference;
		}

		#endregion // GetWorkbookReference
	}
}
