using System;
using System.ComponentModel;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinTabControl
{
	/// <summary>
	/// The application styling role of a tab control.
	/// </summary>
	public class WinTabRole : ComponentRole
	{
		private UltraTabControlBase tabControl;

		internal WinTabRole( UltraTabControlBase tabControl, StyleUtils.ComponentType componentType )
			: base( tabControl, componentType == StyleUtils.ComponentType.TabStripControl ? "UltraTabStripControl" : "UltraTabControl" )
		{
			this.tabControl = tabControl;
			this.PropertiesCacheCount = Enum.GetValues( typeof( StyleUtils.CachedProperty ) ).Length;
		}

		/// <summary>
		/// Returns the names of the control's roles, in the order of their cached indexes.
		/// </summary>
		protected override string[] GetRoleNames()
		{
			return StyleUtils.RoleNames;
		}

		/// <summary>
		/// Clears the control's resolved values and paints it again when the style changes.
		/// </summary>
		protected override void OnStyleChanged()
		{
			StyleUtils.DirtyCachedPropertyVals( this.tabControl );
			this.tabControl.Invalidate();
		}

		/// <summary>
		/// Returns the control, on whose thread style changes are handled.
		/// </summary>
		protected override ISynchronizeInvoke SynchronizingObject
		{
			get { return this.tabControl; }
		}
	}
}
