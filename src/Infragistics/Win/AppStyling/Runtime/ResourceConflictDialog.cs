using System;

namespace Infragistics.Win.AppStyling.Runtime
{
	/// <summary>
	/// Asks what to do with an imported resource whose name the library already holds.
	/// </summary>
	internal class ResourceConflictDialog : ConflictDialogBase
	{
		internal ResourceConflictDialog( AppStylistSupport appStylistSupport, ResourceSettings originalResource, ResourceSettings importResource, string newResourceName )
			: base( string.Format( "The style library already holds a resource named '{0}'. Import it as '{1}', overwrite the existing resource, skip it, or stop the import?", originalResource.Name, newResourceName ) )
		{
			this.Text = "Resource Conflict";
		}
	}
}
