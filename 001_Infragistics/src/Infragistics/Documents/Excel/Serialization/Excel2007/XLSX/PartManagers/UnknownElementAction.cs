namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
	public enum UnknownElementAction
	{
		CacheXml,
		CacheStructure,
		LoadChildrenNormally,
	}
}
