using Infragistics.Shared;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinTabs;
using System.Security.Permissions;
using System.Windows.Automation;
using System.Windows.Automation.Provider;
using Infragistics.Win.UltraWinExplorerBar;
namespace Infragistics.Win.UltraWinExplorerBar
{
	#region ItemConstituentUIElementBase

	/// <summary>
	/// Base Explorer Bar ui element class.
	/// </summary>
	public abstract class ItemConstituentUIElementBase : UIElement
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="ItemConstituentUIElementBase"/> class.
		/// </summary>
		/// <param name="parent">Parent element.</param>
		public ItemConstituentUIElementBase( UIElement parent  )
			: base( parent )
		{
		}

		#endregion Constructor

		#region ExplorerBar

		/// <summary>
		/// Returns the UltraExplorerBar instance that this element is bound to.
		/// </summary>
		public UltraExplorerBar ExplorerBar
		{
			get
			{
				// Null when the owning control is not an UltraExplorerBar; callers check for this.
				return this.ControlElement.UltraControl as UltraExplorerBar;
			}
		}

		#endregion // ExplorerBar
	}

	#endregion // ItemConstituentUIElementBase
}
