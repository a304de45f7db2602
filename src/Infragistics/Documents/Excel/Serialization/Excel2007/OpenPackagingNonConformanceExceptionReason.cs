namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
	/// <summary>
	/// Why a value could not be written to an OpenXML package (<see cref="OpenPackagingNonConformanceException.Reason"/>).
	/// </summary>
	public enum OpenPackagingNonConformanceExceptionReason
	{
	}
}
