namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// An exporter whose rows the grid exports a few at a time while the application keeps
	/// running.
	/// </summary>
	public interface IUltraGridExporterAsynch : IUltraGridExporter
	{
	}
}
