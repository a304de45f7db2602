using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Windows.Forms.Design;
using System.Runtime.InteropServices;
using System.ServiceModel;
using System.Transactions;
using System.Security.Permissions;
using System.Management;
using System.Xml.Serialization;
using System.Runtime.Versioning;
using System.ComponentModel.Design.Serialization;

namespace Infragistics.Shared
{
	/// <summary>
	/// Base property page class which all specific property page classes should derive from.
	/// </summary>
	/// <remarks>
	/// <para>Derive from this class to create property pages that will show up in the <see cref="UltraPropertyPageDialog"/>.</para>
	/// </remarks>
	[ToolboxItem( false )]
	[ComVisible( false )]
	public abstract class UltraPropertyPageBase : UserControl
	{
		/// <summary>
		/// Caled by the property page dialog after the control is constructed and before it is displayed in the dialog.
		/// </summary>
		/// <param name="baseObject">Target object whose property the control is exposing</param>
		public abstract void InitializeControl( object baseObject );

		/// <summary>
		/// Called by the property page dialog when the OK or Apply button is clicked. 
		/// </summary>
		/// <remarks>
		/// <para class="body">This method is only called if the <see cref="IsDirty"/> property is true. If the <see cref="IsDirty"/> property is false,
		/// OK and Apply button has no affect on this property page.</para>		
		/// </remarks>
		public abstract void ApplyChanges();

		/// <summary>
		/// Pages start clean; only Dirty sets this flag and only Clean clears it.
		/// </summary>
		private bool isDirty = false;

		#region IsDirty

		/// <summary>
		/// Returns whether this property page has unapplied changes that need to be committed to the underlying object 
		/// when the OK or Apply button is clicked on the property page dialog.
		/// </summary>
		/// <remarks>
		/// <para>When a control on the property page is changed, the page should call <see cref="Dirty"/> to indicate
		/// that there are unappied changes. This property will return true after Dirty has been called.</para>
		/// </remarks>
		public bool IsDirty
		{
			get { return this.isDirty; }
		}

		#endregion // IsDirty

		#region DirtyStateChanged Event

		/// <summary>
		/// Event that is fired when the value of the dirty state flag displayed in the Apply and OK buttons needs to 
		/// change.
		/// </summary>
		public event System.EventHandler DirtyStateChanged;

		#endregion // DirtyStateChanged Event

		#region StateDirtied Event

		/// <summary>
		/// Event that is fired when the page's Dirty method is called.
		/// </summary>
		public event System.EventHandler StateDirtied;

		#endregion // StateDirtied Event

		#region Dirty

		/// <summary>
		/// Sets the <see cref="IsDirty"/> flag to true and enables the OK and Apply buttons.
		/// </summary>
		protected void Dirty()
		{
			// StateDirtied fires on every Dirty call, even when the page is already dirty, unlike
			// DirtyStateChanged.
			if( this.StateDirtied != null )
				this.StateDirtied( this, EventArgs.Empty );

			// DirtyStateChanged fires only on a real change from clean to dirty, so the dialog's
			// Apply button is not toggled again for repeated edits.
			if( this.isDirty )
				return;

			this.isDirty = true;
			this.OnDirtyStateChanged( EventArgs.Empty );
		}

		#endregion // Dirty

		#region OnDirtyStateChanged

		/// <summary>
		/// Fires the <see cref="DirtyStateChanged"/> event.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnDirtyStateChanged( EventArgs e )
		{
			if( this.DirtyStateChanged != null )
				this.DirtyStateChanged( this, e );
		}

		#endregion // OnDirtyStateChanged

		#region Clean

		/// <summary>
		/// Sets the <see cref="IsDirty"/> flag to false and disables the OK and Apply buttons.
		/// </summary>
		protected void Clean()
		{
			// Nothing is raised when the page is already clean.
			if( !this.isDirty )
				return;

			this.isDirty = false;
			this.OnDirtyStateChanged( EventArgs.Empty );
		}

		#endregion // Clean

		#region CancelChanges

		/// <summary>
		/// Virtual method that is called when the dialog is cancelled. Derived classes are given the opportunity to
		/// execute cleanup or rollback code here.
		/// </summary>
		public virtual void CancelChanges()
		{
		}

		#endregion // CancelChanges

		/// <summary>
		/// Virtual method that is called by the dialog when it is closing and after it has been determined that
		/// the dialog won't be cancelled. Derived classes can implement this method to inform the containing
		/// dialog of data that should be saved between dialog displays.
		/// </summary>
        internal protected virtual void SaveState()
        {
        }
	}
}
