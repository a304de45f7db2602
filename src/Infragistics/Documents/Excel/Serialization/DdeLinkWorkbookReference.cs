using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization
{
	/// <summary>
	/// A DDE conversation that formulas link to (ddeLink of an external link part): its service and topic and the
	/// items of it that are linked.
	/// </summary>
	internal sealed class DdeLinkWorkbookReference : LinkWorkbookReferenceBase
	{
		#region Member Variables

		private readonly string service;
		private readonly string topic;
		private readonly List<DdeItem> items = new List<DdeItem>();

		#endregion // Member Variables

		#region Constructor

		public DdeLinkWorkbookReference( string service, string topic, Workbook targetWorkbook )
			: base( targetWorkbook )
		{
			this.service = service;
			this.topic = topic;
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

		#endregion // Properties

		#region Methods

		/// <summary>
		/// A name formulas use of the link is an item of the DDE conversation.
		/// </summary>
		protected override NamedReferenceBase CreateNamedReference( string name, object scope )
		{
			return new DdeLinkNamedReference( name, scope );
		}

		#endregion // Methods
	}

	/// <summary>
	/// An item of a DDE conversation as the name formulas use it ([MS-XLS] ExternName of a DDE link).
	/// </summary>
	internal sealed class DdeLinkNamedReference : NamedReferenceUnconnected
	{
		public DdeLinkNamedReference( string name, object scope )
			: base( name, scope )
		{
		}

		internal override NameType Type
		{
			get { return NameType.OleObject; }
		}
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
