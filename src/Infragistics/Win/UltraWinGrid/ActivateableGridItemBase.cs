using System.Drawing.Text;
using System.Drawing.Design;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Runtime;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// An abstract class that represents any Grid Item that stores information
	/// in an external object (IAppearanceInfo), can be focused or selected,
	/// and can potentially have its own separate Appearance at the UIElement level.
	/// </summary>
    [System.Security.Permissions.StrongNameIdentityPermission( System.Security.Permissions.SecurityAction.InheritanceDemand, PublicKey="002400000480000094000000060200000024000052534131000400000100010001AFA6285B0AF5CDD03AA2B6FDAF33FC4759CF9CD9BCF8B778AE60B9FCF71FC8126B78DBF930519614013B7999297907DD9C00BCC487A14F4C6733FE9ADB96C053F005D7148F1666FCB882A0F9BA4307C85694B3322889DAB357AD5CEFD72CCC45E1B6973BDD2F15B2A300077B8D9DE30739200887C5407C8A68C90345CBC4F1" )]
    public abstract class ActivateableGridItemBase : GridItemBase
	{
		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		protected ActivateableGridItemBase(  ) : base( )
		{
		}

		#endregion Constructor

		#region Virtual Methods

		#region OnGridFocusChange

		/// <summary>
		/// invoked when the grid gets or loses focus or some other property
		/// has changed that requries an item to be updated
		/// </summary>
		internal virtual void OnGridFocusChange( bool fGotFocus )
		{
			// call invalidate item to update the appearance caches
			//
			InvalidateItem();
		}

		#endregion OnGridFocusChange
		#endregion Virtual Methods
	}
}
