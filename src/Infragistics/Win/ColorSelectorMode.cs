namespace Infragistics.Win
{
	/// <summary>
	/// Whether a colour selector picks one colour or a fore and a back colour.
	/// </summary>
	public enum ColorSelectorMode
	{
		Single,
		Multi
	}
}
