using System;

namespace Infragistics.Win.UltraWinListView.Serialization
{
	/// <summary>
	/// The binder a saved list view layout is loaded with: the types it names are bound to this library as
	/// the Win binder binds them.
	/// </summary>
	public class Binder : Infragistics.Win.Serialization.Binder
	{
	}
}
