using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization
{
	/// <summary>
	/// An OLE object that formulas link to (oleLink of an external link part): its program id, the link to the object
	/// and the items of it that are linked.
	/// </summary>
	internal sealed class OleLinkWorkbookReference : LinkWorkbookReferenceBase
	{
		#region Member Variables

		private readonly string progId;
		private readonly Uri objectLink;
		private readonly List<OleItem> items = new List<OleItem>();

		#endregion // Member Variables

		#region Constructor

		public OleLinkWorkbookReference( string progId, Uri objectLink, Workbook targetWorkbook )
			: base( targetWorkbook )
		{
			this.progId = progId;
			this.objectLink = objectLink;
		}

		#endregion // Constructor

		#region Properties

		public string ProgId
		{
			get { return this.progId; }
		}

		public Uri ObjectLink
		{
			get { return this.objectLink; }
		}

		public List<OleItem> Items
		{
			get { return this.items; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// A name formulas use of the link is an item of the OLE object.
		/// </summary>
		protected override NamedReferenceBase CreateNamedReference( string name, object scope )
		{
			return new OleLinkNamedReference( name, scope );
		}

		#endregion // Methods
	}

	/// <summary>
	/// An item of an OLE object as the name formulas use it ([MS-XLS] ExternName of an OLE link).
	/// </summary>
	internal sealed class OleLinkNamedReference : NamedReferenceUnconnected
	{
		public OleLinkNamedReference( string name, object scope )
			: base( name, scope )
		{
		}

		internal override NameType Type
		{
			get { return NameType.OleObject; }
		}
	}

	/// <summary>
	/// A linked item of an OLE object (oleItem).
	/// </summary>
	internal sealed class OleItem
	{
		public OleItem( string name, bool icon, bool advise, bool preferPic )
		{
			this.Name = name;
			this.Icon = icon;
			this.Advise = advise;
			this.PreferPic = preferPic;
		}

		public string Name { get; private set; }
		public bool Icon { get; private set; }
		public bool Advise { get; private set; }
		public bool PreferPic { get; private set; }
	}
}
