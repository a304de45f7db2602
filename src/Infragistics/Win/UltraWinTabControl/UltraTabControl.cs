using System;
using System.IO;
using System.Drawing;
using System.Security.Permissions;
using System.ComponentModel.Design.Serialization;

using Infragistics.Shared;
using Infragistics.Shared.Serialization;


using System.Windows.Forms;

using System.ComponentModel;
using System.Drawing.Design;
using Infragistics.Win.UltraWinTabControl;


namespace Infragistics.Win.UltraWinTabControl
{
	/// <summary>
	/// Serializes the index and visible index of a tab so that the visible order 
	/// is preserved in the order the tabs are read back in.
	/// </summary>
	[Serializable()]
	public class UltraTabVisibleOrderSerializer : System.Runtime.Serialization.ISerializable
	{
		#region SerializationCode

		private int index;
		private int visibleIndex;
		internal UltraTabVisibleOrderSerializer(int index, int visibleIndex)
		{
			this.index			= index;
			this.visibleIndex	= visibleIndex;
		}

		/// <summary>
		/// Reads entries by name and ignores any it does not know, so a missing "Index" or
		/// "VisibleIndex" entry leaves that field at its default of zero instead of throwing.
		/// </summary>
		protected UltraTabVisibleOrderSerializer(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
		System.Runtime.Serialization.SerializationInfoEnumerator enumerator = info.GetEnumerator();
		while (enumerator.MoveNext())
		{
			System.Runtime.Serialization.SerializationEntry entry = enumerator.Current;
			string name = entry.Name;
			switch (name)
			{
				case "Index":
					this.index = (int)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(int), this.index);
					continue;
				case "VisibleIndex":
					this.visibleIndex = (int)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(int), this.visibleIndex);
					continue;
				
			}
		}
		}

		/// <summary>
		/// Writing serialization data demands the SerializationFormatter permission from callers.
		/// </summary>
		[System.Security.Permissions.SecurityPermission(SecurityAction.Demand, Flags=System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
		void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			// These entry names must match the cases read in the deserialization constructor, or
			// the values are lost when read back in.
			Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "Index", index);
			Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "VisibleIndex", visibleIndex);
		}
		#endregion SerializationCode
				
		#region Public Properties
		internal int Index
		{
			get { return this.index; }
		}
		internal int VisibleIndex
		{
			get { return this.visibleIndex; }
		}
		#endregion Public Properties

	}

    /// <summary>
    /// Use the UltraTabControl to Group tabs together so they can be moved, 
    /// caption colors can be changed, and events can be handled on a collective set of controls. 
    /// </summary>
	[Infragistics.Shared.LocalizedDescription("LD_UltraTabControl")]
	[ToolboxBitmap(typeof(UltraTabControl), "ToolboxBitmaps.CLR2.UltraTabControl.png")]
	[LicenseProvider(typeof(UltraLicenseProvider))]
	public class UltraTabControl : UltraTabControlBase, IUltraLicensedComponent, Infragistics.Shared.Serialization.ICodeDomSerializableEX
	{
		// We need to suppress stuff internally when code serializing the control. This is being
		// done to suppress moving tabs around into appropriate groups.
		//
		private bool serializing = false;
		
		#region Private Variables

		private UltraLicense license = null;
		#endregion

        #region Constructor

		/// <summary>
		/// Initializes a new instance of the UltraTabControl class.
		/// </summary>
        public UltraTabControl()
            : base()
		{
			// A FileNotFoundException during validation is swallowed, leaving the license null;
			// the control is still created, and IUltraLicensedComponent.License then returns null.
			try
			{
                license = LicenseManager.Validate(typeof(UltraTabControl), this) as UltraLicense;     
			}
			catch (FileNotFoundException)
			{
			}
        }
		#endregion

		#region NotificationMethods

		/// <summary>
		/// Licensing information
		/// </summary>
		[Infragistics.Shared.LocalizedDescription("LD_UltraTabControl_P_About")]
		[Infragistics.Shared.LocalizedCategory("LC_Design")]
		[Editor(typeof(AboutDialogEditor), typeof(UITypeEditor))]
		[DesignOnly(true)]
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ParenthesizePropertyName(true)]
		public object About
		{
			// Always returns null; the value only serves as a hook for the About dialog editor at
			// design time.
			get { return null; }
		}

		#region IUltraLicensedComponent Implementation

		Infragistics.Shared.UltraLicense IUltraLicensedComponent.License
		{
			get { return this.license; }
		}

		#endregion IUltraLicensedComponent Implementation
		#endregion NotificationMethods

		#region ICodeDomSerializableEX Members

		internal bool Serializing
		{
			get { return this.serializing; }
		}
		void Infragistics.Shared.Serialization.ICodeDomSerializable.BeforeSerialize(Infragistics.Shared.Serialization.CodeDomSerializationInfo serializationInfo)
		{
			// Set serializing to true. This is so we can suppress stuff internally when code
			// serializing the control.
			//
			this.serializing = true;

			// Before code is generated, the shared controls are detached from every tab (null
			// target) so they are not written out as children of whichever tab happens to be
			// selected.
			this.ReparentSharedControlsToTab(null);
		}
		void Infragistics.Shared.Serialization.ICodeDomSerializable.AfterSerialize(Infragistics.Shared.Serialization.CodeDomSerializationInfo serializationInfo)
		{
			// Set serializing to false.
			//
			this.serializing = false;
		}
		void Infragistics.Shared.Serialization.ICodeDomSerializable.AfterDeserialize(System.ComponentModel.Design.Serialization.IDesignerSerializationManager manager)
		{
		}

		void ICodeDomSerializableEX.AfterSerializationCompleted(IDesignerSerializationManager manager)
		{
			// Undoes the detaching done in BeforeSerialize once code generation has finished,
			// putting the shared controls back on the selected tab so the designer shows them
			// again.
			this.ReparentSharedControlsToTab(this.SelectedTab);
		}

		void ICodeDomSerializableEX.AfterDeserializationCompleted(IDesignerSerializationManager manager)
		{
		}
		#endregion

        #region Base Class Overrides

        /// <summary>
        /// Overridden. Releases resources owned by the control.
        /// </summary>
        /// <param name="disposing">An internal flag that specifies whether we are disposing or finalizing. Note:  Is true if the object is explicitly disposed and false if it s being finalized by the Garbage Collector.</param>
        protected override void Dispose(bool disposing)
        {
            // The license is released only on explicit disposal, not from the finalizer, and is
            // set to null so a second Dispose call does not release it again.
            if (disposing && this.license != null)
            {
                this.license.Dispose();
                this.license = null;
            }
            base.Dispose(disposing);
        }

        protected override Infragistics.Win.AppStyling.ComponentRole CreateComponentRole()
        {
            return new WinTabRole(this, StyleUtils.ComponentType.TabControl);
        }

        #endregion

        #region Overrides

        protected override void OnOffice2007ColorSchemeChanged()
        {
            // The color scheme only affects the Office2007 view style, so other styles skip the
            // repaint; the true argument also repaints child controls.
            if (this.ViewStyleResolved == UltraWinTabControl.ViewStyle.Office2007)
            {
                this.Invalidate(true);
            }
        }
        #endregion

        #region Tabs Collection should use Add() instead of AddNew()

        /// <summary>
        /// Creating a tab through this path always goes through Tabs.Add().
        /// </summary>
        internal override UltraTab AddNewTab()
        {
            return this.Tabs.Add();
        }

        #endregion

    }
}
