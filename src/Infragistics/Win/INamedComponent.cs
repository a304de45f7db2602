using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// A component that is not a control but has a name and a containing control, so that owners
	/// (grid columns, tree and list view columns, explorer bar settings) can save a reference to it by name.
	/// </summary>
	public interface INamedComponent
	{
		/// <summary>The name of the component.</summary>
		string Name { get; }

		/// <summary>The control (form or user control) the component belongs to.</summary>
		Control ContainingControl { get; }
	}
}
