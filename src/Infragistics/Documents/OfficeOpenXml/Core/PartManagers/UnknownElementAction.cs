namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
	/// <summary>
	/// What a part manager does with an element it has no callback for.
	/// </summary>
	internal enum UnknownElementAction
	{
		/// <summary>The element is passed over and its children are read as usual.</summary>
		LoadChildrenNormally,
		/// <summary>The element and its descendants are kept as an <see cref="UnknownStructure"/>.</summary>
		CacheStructure,
		/// <summary>The element and its descendants are kept as their XML text.</summary>
		CacheXml,
	}
}
