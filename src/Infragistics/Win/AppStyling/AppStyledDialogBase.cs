namespace Infragistics.Win.AppStyling
{
	using System;
	using Infragistics.Shared;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using System.ComponentModel;
	using System.Drawing.Design;

	/// <summary>
	/// Do not use. This is the base class for App Styling Dialogs.
	/// </summary>
	[Browsable(false)]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public abstract class AppStyledDialogBase : Form
	{
		/// <summary>
		/// Keyed by control; the values hold property values for controls that are not app-styled
		/// and are cleared on dispose.
		/// </summary>
		private Dictionary<Control, object> nonAppStyledControls;
		private string styleLibraryName = string.Empty;
		private string styleSetName = string.Empty;
		private bool useAppStyling = true;

		/// <summary>
		/// Creates a new instance of the AppStyledDialogBase class.
		/// </summary>
		protected AppStyledDialogBase()
		{
		}
		/// <summary>
		/// Creates a new instance of the AppStyledDialogBase class.
		/// </summary>
		protected AppStyledDialogBase(ComponentRole role)
		{
			// A null role leaves the defaults: empty library and style set names, styling enabled.
			if (role != null)
			{
				this.StyleLibraryName = role.StyleLibraryName;
				this.StyleSetName = role.StyleSetName;
				this.UseAppStyling = role.Enabled;
			}
		}

		/// <summary>
		/// Releases all resources used by this instance of the dialog, disposing of any objects that it contains as appropriate based on the specified disposing argument. 
		/// </summary>
		/// <param name="disposing">True to release both managed and unmanaged resources; otherwise, false to release only unmanaged resources.</param>
		protected override void Dispose(bool disposing)
		{
			// Clear the non-style applied controls when disposing.
			// Key: System.Windows.Forms.Control
			// Value: System.Object (stores property value sets)
			if (this.nonAppStyledControls != null)
			{
				this.nonAppStyledControls.Clear();
				this.nonAppStyledControls = null;
			}

			base.Dispose(disposing);
		}

		#region StyleLibraryName
		/// <summary>
		/// Specifies the <see cref="Infragistics.Win.AppStyling.StyleSetBase"/>'s <see cref="Infragistics.Win.AppStyling.StyleManager.Library"/> Name applied to the control and its children that is using AppStyling.
		/// </summary>
		[LocalizedDescription("LD_P_StyleLibraryName"),
		LocalizedCategory("LC_Appearance"),
		DefaultValue("")]
		public string StyleLibraryName
		{
			get { return this.styleLibraryName; }
			set
			{
				// Null is stored as empty so comparisons and the default value match.
				if (value == null)
					value = string.Empty;

				// Change callbacks, and the resynchronisation of children, fire only when the
				// value differs.
				if (value != this.styleLibraryName)
				{
					this.styleLibraryName = value;
					this.OnStyleLibraryNameChanged(this.styleLibraryName);
				}
			}
		}
		#endregion //StyleLibraryName

		#region StyleSetName
		/// <summary>
		/// Specifies the <see cref="StyleSetBase"/>.<see cref="StyleSetBase.Name"/> applied to the control that is using AppStyling.
		/// </summary>
		[LocalizedDescription("LD_P_StyleSetName"),
		LocalizedCategory("LC_Appearance"),
		DefaultValue("")]
		public string StyleSetName
		{
			get { return this.styleSetName; }
			set
			{
				if (value == null)
					value = string.Empty;

				if (value != this.styleSetName)
				{
					this.styleSetName = value;
					this.OnStyleSetNameChanged(this.styleSetName);
				}
			}
		}
		#endregion //StyleSetName

		#region UseAppStyling
		/// <summary>
		/// Determines if application styling is used for the appearance properties of the data presenter when rendering the UI element. The default value is <b>true</b>.
		/// </summary>
		[LocalizedCategory("LC_Appearance"),
		LocalizedDescription("LD_P_UseAppStyling")]		
		[DefaultValue(true)]
		public bool UseAppStyling
		{
			get { return this.useAppStyling; }
			set
			{
				if (value != this.useAppStyling)
				{
					this.useAppStyling = value;
					this.OnUseAppStylingChanged(this.useAppStyling);
				}
			}
		}
		#endregion //UseAppStyling

		/// <summary>
		/// Returns the controls that are not using application styling.
		/// </summary>
		protected Dictionary<Control, object> NonAppStyledControls
		{
			get
			{
				if (this.nonAppStyledControls == null)
					this.nonAppStyledControls = new Dictionary<Control, object>();

				return this.nonAppStyledControls;
			}
		}

		/// <summary>
		/// Applies the property values onto the control and its children that are using application styling.
		/// </summary>
		/// <param name="styleLibraryName">The <see cref="StyleLibraryName"/>.</param>
		/// <param name="styleSetName">The <see cref="StyleSetName"/>.</param>
		/// <param name="useAppStyling">The <see cref="UseAppStyling"/> value.</param>
		public void SetApplicationStylingProperties(string styleLibraryName, string styleSetName, bool useAppStyling)
		{
			// Sets the fields directly, so the three change callbacks do not run and the children
			// are synchronised once instead of three times; nulls are stored as given.
			this.styleLibraryName = styleLibraryName;
			this.styleSetName = styleSetName;
			this.useAppStyling = useAppStyling;

			this.SynchronizeAppStyling();
		}

		/// <summary>
		/// Called when the <see cref="StyleLibraryName"/> property value has changed.
		/// </summary>
		protected virtual void OnStyleLibraryNameChanged(string styleLibraryName)
		{
			this.SynchronizeAppStyling();
		}

		/// <summary>
		/// Called when the <see cref="StyleSetName"/> property value has changed.
		/// </summary>
		protected virtual void OnStyleSetNameChanged(string styleSetName)
		{
			this.SynchronizeAppStyling();
		}

		/// <summary>
		/// Called when the <see cref="UseAppStyling"/> property value has changed.
		/// </summary>
		protected virtual void OnUseAppStylingChanged(bool useAppStyling)
		{
			this.SynchronizeAppStyling();
		}

		/// <summary>
		/// Pushes the dialog's current settings down to all child controls.
		/// </summary>
		private void SynchronizeAppStyling()
		{
			// If Style is applied, synchronize.
			StyleUtilities.SynchronizeComponentRoleSettingsOnChildren(this, this.UseAppStyling, this.styleSetName, true, this.StyleLibraryName);
		}
	}
}
