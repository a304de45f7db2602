using System;

namespace Infragistics.Documents.Excel
{
	// Written from its callers (StringElement, the formatting runs, the load and save managers, the chart text): the
	// font an owner (a formatting run of a string, a chart text) holds. The owner sees the proxy; the proxy holds the
	// font's value, which is an element of the workbook's font cache while the owner is part of the workbook (rooted)
	// and an element of its own before.

	/// <summary>
	/// The font of an owner, over a <see cref="WorkbookFontData"/> shared through the workbook's font cache.
	/// </summary>
	internal class WorkbookFontProxy
	{
		#region Member Variables

		private GenericCachedCollection<WorkbookFontData> collection;
		private WorkbookFontData element;

		#endregion // Member Variables

		#region Constructor

		internal WorkbookFontProxy( WorkbookFontData element )
		{
			this.element = element;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The value of the font (the element of the font cache while the owner is rooted).
		/// </summary>
		internal WorkbookFontData Element
		{
			get { return this.element; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Called when the owner becomes part of a workbook: the font's value becomes the equal element of the
		/// workbook's font cache (null when there is no workbook).
		/// </summary>
		internal void OnRooted( GenericCachedCollection<WorkbookFontData> fonts )
		{
			GenericCacheElement.SetCollection( fonts, ref this.collection, ref this.element );
		}

		#endregion // Methods
	}
}
