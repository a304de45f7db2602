using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Infragistics.Shared
{
	/// <summary>
	/// A descendant of PropertyGrid that allows the user to set a property back to the default value.
	/// </summary>
	/// <remarks>
	/// <para>Upon initialization, this property grid will display a right click menu containing a "Reset" command that allows the developer
	/// to restore a property's value to the default value for that property.</para>
	/// </remarks>
	[ToolboxItem( false )]
	[ComVisible( false )]
	public class UltraPropPagePropertyGrid : PropertyGrid, IServiceProvider
	{
		private ContextMenu propertyGridContextMenu = null;
		private MenuItem menuItemReset = null;
        private IComponent component;

		/// <summary>
		/// Initializes a new instance of UltraPropPagePropertyGrid
		/// </summary>
		public UltraPropPagePropertyGrid()
		{			
			this.InitializeContextMenu();
            this.DrawFlatToolbar = true;
		}

		/// <summary>
		/// Initializes a new instance of UltraPropPagePropertyGrid
		/// </summary>
        public UltraPropPagePropertyGrid( IComponent component )
			: this()
		{
            this.component = component;
		}

        /// <summary>
        /// Initializes the property grid with a <see cref="IComponent"/>.
        /// </summary>
        public void Initialize( IComponent component )
        {
            this.component = component;
        }

		#region Private Methods

		/// <summary>
		/// Initializes the context menu for this property grid.
		/// </summary>
		private void InitializeContextMenu()
		{
			this.menuItemReset = new MenuItem();
			this.menuItemReset.Enabled = false;
			this.menuItemReset.Index = 0;
			this.menuItemReset.Text = SR.GetString( "CustomPropertiesPageMenuReset" );
			this.menuItemReset.Click += new EventHandler( menuItemReset_Click );

            this.propertyGridContextMenu = new ContextMenu();
			this.propertyGridContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] { this.menuItemReset });
			this.propertyGridContextMenu.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.propertyGridContextMenu.Popup += new EventHandler( PropertyGridContextMenu_Popup );

			this.ContextMenu = this.propertyGridContextMenu;
		}
        
        #endregion // Private Methods

        #region IServiceProvider 

        /// <summary>
		/// Overridden getService method. If the site of the component
		/// associated with this control provides the requested service,
		/// that service is returned.
		/// </summary>
		protected override object GetService( Type serviceType )
		{
			// Services come from the component's site first, so design-time editors in the grid
			// see the host's services; the grid's own provider is the fallback.
			if( component != null && component.Site != null )
			{
                object service = component.Site.GetService( serviceType );

				if( service != null )
					return service;
			}

			return base.GetService( serviceType );
		}

        object IServiceProvider.GetService(Type serviceType)
        {
            return GetService(serviceType);
        }

		#endregion // IServiceProvider

		#region Reset Related

		private bool CanResetSelectedItems
		{
			get
			{
				// Check to see if any of currently selected items can be reset
				//
				if( this.SelectedObjects == null ||
					this.SelectedObjects.Length == 0 ||
					this.SelectedGridItem == null )
					return false;

				// Reset is offered only when every selected object can reset the selected
				// property. For a nested item, the parent item's value is tested in place of the
				// selected object.
				foreach( object obj in this.SelectedObjects )
				{
					try
					{
						GridItem pg = this.SelectedGridItem;
						if( pg.Parent != null )
						{
							if( !pg.PropertyDescriptor.CanResetValue( pg.Parent.Value ) )
								return false;
						}
						else if( !pg.PropertyDescriptor.CanResetValue( obj ) )
							return false;
					}
					catch( InvalidCastException )
					{
						// A property descriptor that does not fit the object disables Reset; any
						// other error is ignored for that object.
						return false;
					}
					catch( System.Exception )
					{
					}
				}

				return true;
			}
		}

		private void PropertyGridContextMenu_Popup( object sender, EventArgs e )
		{
			// See whether the reset menu item should be enabled and select gridItem
			//
			this.menuItemReset.Enabled = this.CanResetSelectedItems;
		}


		private void menuItemReset_Click( object sender, EventArgs e )
		{
			try
			{
				this.ResetSelectedPropertyWithEvents();
			}
			catch( System.Exception exception )
			{
				string msg = exception.Message;
				// The innermost exception's message is shown, because reflection wraps the
				// setter's own error.
				while( exception.InnerException != null )
				{
					exception = exception.InnerException;
					msg = exception.Message;
				}

				MessageBox.Show( this.FindForm(), msg, SR.GetString( "PropertySetErrorCaption" ), MessageBoxButtons.OK, MessageBoxIcon.Hand );
			}
		}

		#endregion // Reset Related

		#region Dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( this.propertyGridContextMenu != null )
			{
				this.propertyGridContextMenu.Dispose();
				this.propertyGridContextMenu = null;
			}

			base.Dispose( disposing );
		}

		#endregion // Dispose

		internal void ResetSelectedPropertyWithEvents()
		{
			// The old value is read before the reset so the change event can report it.
			object oldValue = this.SelectedGridItem.Value;

			// Remove default value from cache, restoring the value to the default value
			//
			this.ResetSelectedProperty();

			// Raise PropertyValueChanged events
			//
			PropertyValueChangedEventArgs eChange = new PropertyValueChangedEventArgs( this.SelectedGridItem, oldValue );
			// ResetSelectedProperty is followed by an explicit change event so listeners, such as
			// a page marking itself dirty, learn about the reset.
			this.OnPropertyValueChanged( eChange );
		}

	}
}
