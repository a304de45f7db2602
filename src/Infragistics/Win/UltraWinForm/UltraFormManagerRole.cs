using System;
using System.ComponentModel;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinForm
{
	/// <summary>
	/// The component role of the <see cref="UltraFormManager"/>: resolves the roles of its caption,
	/// caption buttons, borders and dock areas from the application style.
	/// </summary>
	public class UltraFormManagerRole : ComponentRole
	{
		internal const string FORMMANAGER_ROLE_NAME = "UltraFormManager";

		private UltraFormManager manager;
		private string[] cachedRoleNames;

		/// <summary>Creates the role of the given manager.</summary>
		public UltraFormManagerRole(UltraFormManager manager)
			: base(manager, FORMMANAGER_ROLE_NAME)
		{
			this.manager = manager;
			this.PropertiesCacheCount = Enum.GetValues(typeof(UltraFormStyleUtils.CustomProperty)).Length;
		}

		/// <summary>The manager whose appearances this role resolves.</summary>
		public UltraFormManager Manager
		{
			get { return this.manager; }
		}

		/// <summary>The names of the roles of the manager's elements, indexed by role.</summary>
		protected override string[] GetRoleNames()
		{
			if (this.cachedRoleNames == null)
				this.cachedRoleNames = UltraFormStyleUtils.RoleNames;

			return this.cachedRoleNames;
		}

		/// <summary>Drops the elements' appearances resolved under the old style.</summary>
		protected override void OnStyleChanged()
		{
			this.manager.DirtyAllElements();
		}

		/// <summary>The form's border style follows the style's values.</summary>
		protected override void OnStyleCachedCleared()
		{
			this.manager.SynchronizeToolbarFormBorderStyle();
		}

		/// <summary>Style changes are marshalled through the manager's form.</summary>
		protected override ISynchronizeInvoke SynchronizingObject
		{
			get { return this.manager.Form; }
		}
	}
}
