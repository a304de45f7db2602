using System;
using Infragistics.Shared;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Security.Permissions;
using System.Runtime.CompilerServices;
using Infragistics.Win.AppStyling;
namespace Infragistics.Win
{
	/// <summary>
	/// Serves as the base class for all Ultra components.
	/// </summary>
	[Designer("Infragistics.Shared.UltraComponentDesigner, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(IDesigner))]	
	public abstract class UltraStylableComponent : UltraComponentBase, ISupportAppStyling
	{
		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="UltraStylableComponent"/>
		/// </summary>
		protected UltraStylableComponent()
		{			
			// Registration is checked once per concrete runtime type, so a derived class gets its
			// style information verified even if it adds no styling of its own.
			StyleManager.VerifyStyleInformationRegistered(this.GetType());
		}

		#endregion //Constructor

		#region Base Class Overrides

		#region Dispose

		/// <summary>
		/// Disposes of the resources used by this object.
		/// </summary>
		/// <param name="disposing">True is this method is being called from the IDisposable.Dispose method.</param>
		protected override void Dispose(bool disposing)
		{	
			// The role is created lazily, so checking the field avoids building one just to
			// dispose it.
			if (disposing && this.componentRole != null)
				this.componentRole.Dispose();

			base.Dispose(disposing);
		}

		#endregion Dispose

		#endregion Base Class Overrides

		#region StyleSetName

		/// <summary>
		/// Returns or sets the value of the name of the style set to apply via application styling.
		/// </summary>		   		
		[LocalizedDescription("LD_UltraStylableComponent_P_StyleSetName")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue("")]
		public string StyleSetName
		{
			get 
			{
				// With no role the component cannot take part in application styling and reports
				// an empty style set name.
				if (this.ComponentRole != null)
					return this.ComponentRole.StyleSetName;

				return string.Empty;
			}
			set 
			{
				// A change is only forwarded, and only notified, when a role exists; with no role
				// the assignment is silently dropped.
				if (value != this.StyleSetName && this.ComponentRole != null)
				{
					this.ComponentRole.StyleSetName = value;

					this.NotifyPropChange(UltraControlPropIds.StyleSetName);
				}
			}
		}

		#endregion //StyleSetName

		#region ComponentRole

		/// <summary>
		/// Returns the <see cref="ComponentRole"/> object reference that defines the styling role of the component.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public ComponentRole ComponentRole
		{
			get 
			{
				// The role is created on first access and cached; because the base factory returns
				// null, a class without a role calls the factory again on every access.
				if (this.componentRole == null)
					this.componentRole = this.CreateComponentRole();

				return this.componentRole;
			}
		}

		private ComponentRole componentRole;

		/// <summary>
		/// Called when creating a new component role object for the object.
		/// </summary>
		/// <returns></returns>
		protected virtual ComponentRole CreateComponentRole()
		{
			// Null means the component takes no part in application styling; derived classes
			// override this to supply a role.
			return null;		
		}


		#endregion //ComponentRole

		#region UseAppStyling

		/// <summary>
		/// Returns or sets a value indicating if application styling is enabled for the component.
		/// </summary>		
		[LocalizedDescription("LD_UltraStylableComponent_P_UseAppStyling")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue(true)]
		public bool UseAppStyling
		{
			get 
			{ 
				// Styling counts as enabled when there is no role, which keeps the getter in line
				// with the DefaultValue of true.
				if (this.ComponentRole == null)			
					return true;
				
				return this.ComponentRole.Enabled;
			}
			set
			{
				// As with the other styling properties, the value is only stored in the role, so
				// it cannot be set when no role exists.
				if (value != this.UseAppStyling && this.ComponentRole != null)
				{
					this.ComponentRole.Enabled = value;

					this.NotifyPropChange(UltraControlPropIds.UseAppStyling);
				}
			}
		}

		#endregion //UseAppStyling

		#region StyleLibraryName

		/// <summary>
		/// Returns or set the name of the associated StyleLibrary that is used for application styling.
		/// </summary>
		[LocalizedDescription("LD_UltraStylableComponent_P_StyleLibraryName")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue("")]
		public string StyleLibraryName
		{
			get 
			{
				// Returns the empty string with no role, matching the DefaultValue so that nothing
				// is serialized.
				if (this.ComponentRole != null)
					return this.ComponentRole.StyleLibraryName;

				return string.Empty;
			}
			set 
			{
				// Setting the library name is dropped when no role exists, and no change
				// notification is raised.
				if (value != this.StyleLibraryName && this.ComponentRole != null)
				{
					this.ComponentRole.StyleLibraryName = value;

					this.NotifyPropChange(UltraControlPropIds.StyleLibraryName);
				}
			}
		}

		#endregion //StyleLibraryName
	}
}
