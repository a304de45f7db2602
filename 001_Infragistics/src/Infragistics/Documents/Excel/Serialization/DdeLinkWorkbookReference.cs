using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization
{
	/// <summary>
	/// A DDE conversation that formulas link to (ddeLink of an external link part): its service and topic and the
	/// items of it that are linked. It has no worksheets.
	/// </summary>
	internal sealed class DdeLinkWorkbookReference : WorkbookReferenceBase
	{
		#region Member Variables

		private readonly string service;
		private readonly string topic;
		private readonly Workbook targetWorkbook;
		private readonly List<DdeItem> items = new List<DdeItem>();

		#endregion // Member Variables

		#region Constructor

		public DdeLinkWorkbookReference( string service, string topic, Workbook targetWorkbook )
		{
			this.service = service;
			this.topic = topic;
			this.targetWorkbook = targetWorkbook;
		}

		#endregion // Constructor

		#region Properties

		public string Service
		{
			get { return this.service; }
		}

		public string Topic
		{
			get { return this.topic; }
		}

		public List<DdeItem> Items
		{
			get { return this.items; }
		}

		public override Workbook TargetWorkbook
		{
			get { return this.targetWorkbook; }
		}

		#endregion // Properties

		#region Methods

		public override WorksheetReference GetWorksheetReference( int worksheetIndex )
		{
			return null;
		}

		public override WorksheetReference GetWorksheetReference( string firstWorksheetName, string lastWorksheetName )
		{
			return null;
		}

		public override string GetWorksheetName( int worksheetIndex )
		{
			return null;
		}

		#endregion // Methods
	}

	/// <summary>
	/// A linked item of a DDE conversation (ddeItem).
	/// </summary>
	internal sealed class DdeItem
	{
		public DdeItem( string name, bool ole, bool advise, bool preferPic )
		{
			this.Name = name;
			this.Ole = ole;
			this.Advise = advise;
			this.PreferPic = preferPic;
		}

		public string Name { get; private set; }
		public bool Ole { get; private set; }
		public bool Advise { get; private set; }
		public bool PreferPic { get; private set; }
	}
}
