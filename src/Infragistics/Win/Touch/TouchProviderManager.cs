using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using System.Security.Permissions;
using System.Security;

namespace Infragistics.Win.Touch
{
	/// <summary>
	/// Use the static methods included in this class to register objects which provide touch 
	/// metrics to the rest of the Infragistics framework.
	/// </summary>
	public class TouchProviderManager
	{
        /// <summary>
        /// Accessible strictly for Infragistics purposes.  This property is an internal version number used 
        /// to track when the TouchProviderList is altered.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static int TouchProviderListVersion
        {
            // Raised on every add or remove; controls receive it with each registration change and
            // can compare it to spot stale cached metrics.
            get
            {
                return touchProviderListVersion;
            }
        }

        #region Constants
        //--------------------------------------------------------------------------------
        private static int touchProviderListVersion = 1;

        #endregion
        #region Instance Variables
        //--------------------------------------------------------------------------------

        private static Hashtable touchProviderList = null;
        #endregion
        #region Properties
        //--------------------------------------------------------------------------------

        private static Hashtable TouchProviderList
        {
            get
            {				
				// The check happens outside the lock, so two threads could each create a table and
				// one of them would be replaced.
				if ( null == touchProviderList )
				{
					lock(typeof(TouchProviderManager))
					{
						touchProviderList = new Hashtable( 5 );  //  New Hashtable
					}
				}

                return touchProviderList;
            }
        }
		#endregion
		#region Methods
		//------------------------------------------------------------------------------
		/// <summary>
		/// Dirty the controls within the given container.
		/// </summary>
		/// <remarks>
		/// <p class="note"><b>Note: </b>This ensures that the controls will fire the InvalidateTouchMetrics method on their codepath when next calculating a layout.</p>
		/// </remarks>
		/// <param name="touchProviderContainer">The Container for which the controls should be dirtied.</param>
		/// <param name="invalidate">Indicates whether InvalidateTouchMetrics should be fired during the layout process.</param>
		public static void DirtyUltraControlElementsInContainer(ContainerControl touchProviderContainer, bool invalidate)
		{
			// Containers that were never registered are left alone, so their controls are not told
			// to recompute.
			if ( false == TouchProviderList.ContainsKey(touchProviderContainer) )
				return;

			InternalDirtyUltraControlElementsInContainer(touchProviderContainer, invalidate);            
		}

		/// <summary>
		/// Dirty the controls within the given container.
		/// </summary>
		/// <remarks>
		/// <p class="note"><b>Note: </b>This ensures that the controls will fire the InvalidateTouchMetrics method on their codepath when next calculating a layout.</p>
		/// </remarks>
		/// <param name="touchProviderContainer">The Container for which the controls should be dirtied.</param>
		/// <param name="invalidate">Indicates whether InvalidateTouchMetrics should be fired during the layout process.</param>
		public static void DirtyUltraControlElementsInContainer(IContainer touchProviderContainer, bool invalidate)
		{
			if (false == TouchProviderList.ContainsKey(touchProviderContainer))
				return;

			InternalDirtyUltraControlElementsInContainer(touchProviderContainer, invalidate);
		}

		/// <summary>
		/// Used to obtain the ITouchProvider that is in scope for a supplied control
		/// </summary>
		/// <param name="control">The control from which you wish to get an <see cref="ITouchProvider"/></param>
		/// <returns>A reference to an <see cref="ITouchProvider"/> or null</returns>
	    public static ITouchProvider GetTouchProvider(Control control )
		{
			if (control == null)
				return null;

			try
			{
				UIPermission uiPermission = new UIPermission(UIPermissionWindow.AllWindows);
                // Only assert if we are running in full trust.
                if (Infragistics.Win.Utilities.CanAssert)
				    uiPermission.Assert();

				// Walks upward: an owned form goes to its owner, an MDI child to its MDI parent,
				// another form to its Owner, and any other control to its Parent. The first
				// registered entry found wins.
				while (control != null)
				{
					if (TouchProviderList.ContainsKey(control))
					{
						return TouchProviderList[control] as ITouchProvider;
					}

					IOwnedForm ownedForm = control as IOwnedForm;
					if (ownedForm != null)
					{
						control = ownedForm.Owner;
						continue;
					}

					Form form = control as Form;
					if (form != null)
					{
						if (form.IsMdiChild)
							control = form.MdiParent;
						else
							control = form.Owner;
						continue;
					}

					control = control.Parent;
				}

				// The assert is reverted only on normal completion of the loop; an early return
				// skips this line.
				CodeAccessPermission.RevertAssert();
			}
			catch (SecurityException)
			{ }

			return null;
		}

		/// <summary>
		/// Used to obtain the ITouchProvider that is in scope for a supplied IContainer
		/// </summary>
		/// <param name="container">The container from which you wish to get an <see cref="ITouchProvider"/></param>
		/// <returns>A reference to an <see cref="ITouchProvider"/> or null</returns>
	    public static ITouchProvider GetTouchProvider(IContainer container)
	    {
            if (container == null)
                return null;

		    ITouchProvider result = null;
			
			// Check the context itself
			
			if ( TouchProviderList.ContainsKey( container ) )
			{
				return TouchProviderList[ container ] as ITouchProvider;
			}			

			// Check the component itself

			result = GetTouchProvider(container as Control);
			if (result != null)
				return result;

			// Check the context's collection

			foreach( IComponent component in container.Components )
			{
				if (component is ITouchProvider)
				{
					ITouchProvider provider = (ITouchProvider)component;
					// The component found is registered so that later lookups hit the table
					// directly; this also notifies the other components.
					TouchProviderManager.RegisterTouchProvider( provider, container );

					return provider;
				}
			}

		    return null;
	    }

		/// <summary>
		/// Used to determine if touch metrics should be enabled so long as the controls that need them are supplied.
		/// </summary>
		public static bool AreTouchMetricsEnabled(Control control)
		{
			ITouchProvider provider = TouchProviderManager.GetTouchProvider(control);
			// With no provider in scope, touch metrics are reported as off.
			return null != provider ? provider.TouchMetricsEnabled : false;
		}

		/// <summary>
		/// Used to determine if touch metrics should be enabled so long as the controls that need them are supplied.
		/// </summary>
		public static bool AreTouchMetricsEnabled(IContainer container)
		{
			ITouchProvider provider = TouchProviderManager.GetTouchProvider(container);
			return null != provider ? provider.TouchMetricsEnabled : false;
		}

		/// <summary>
		/// Use this method to register an object that provides touch metrics to Infragistics objects.
		/// </summary>
		/// <param name="touchProvider">The object which provides the ITouchProvider interface.</param>
		/// <param name="touchProviderContainer">The container control which contains the Infragistics controls.</param>
		/// <returns>True if registration succeeded, false if it did not.</returns>
		/// <remarks>
		///	<p class="body">Registering a touch provider for containers is entirely optional.  If one is not found the framework will 
		/// operate normally without touch sizing within the controls.</p>
		/// </remarks>
		public static bool RegisterTouchProvider(ITouchProvider touchProvider, ContainerControl touchProviderContainer)
		{
			// If the list already contains the container control, check to see if the provided 
			// provider has already been registered. If it has, do nothing. If it's different, 
			// unregister the container control.

			if ( TouchProviderList.ContainsKey(touchProviderContainer) )
			{
				object v = TouchProviderList[touchProviderContainer];
				
				// Re-registering the same provider does not change the version; it only asks
				// controls to invalidate their metrics.
				if ( v == touchProvider )
				{
					DirtyUltraControlElementsInContainer(touchProviderContainer, true);
					return true;
				}

				// A different provider replaces the old one; the removal bumps the version and
				// notifies with null before the new provider is added.
				TouchProviderManager.UnRegisterTouchProvider(touchProviderContainer);
			}

			// Add the new key
			try
			{
				lock (typeof(TouchProviderManager))
				{
					TouchProviderList.Add(touchProviderContainer, touchProvider);
				}
				
				// The version is bumped before notifying so that controls receive the new value.
				TouchProviderManager.BumpTouchProviderListVersionNumber();
				TouchProviderManager.NotifyIUltraControlElementsOfRegChange(touchProvider, touchProviderContainer);
				return true;
			}
			catch
			{
				return false;
			}			
		}

		/// <summary>
		/// Use this method to register an object that provides touch metrics to Infragistics objects.
		/// </summary>
		/// <param name="touchProvider">The object which provides the ITouchProvider interface.</param>
		/// <param name="touchProviderContainer">The container control which contains the Infragistics controls.</param>
		/// <returns>True if registration succeeded, false if it did not.</returns>
		/// <remarks>
		///	<p class="body">Registering a touch provider for containers is entirely optional.  If one is not found the framework will 
		/// operate normally without touch sizing within the controls.</p>
		/// </remarks>
		public static bool RegisterTouchProvider(ITouchProvider touchProvider, IContainer touchProviderContainer)
		{
			// If the list already contains the container, check to see if the provided
			// provider has already been registered. If it has, do nothing. If it's different,
			// unregister the container.

			if (TouchProviderList.ContainsKey(touchProviderContainer))
			{
				object v = TouchProviderList[touchProviderContainer];

				if (v == touchProvider)
				{
					DirtyUltraControlElementsInContainer(touchProviderContainer, true);
					return true;
				}

				TouchProviderManager.UnRegisterTouchProvider(touchProviderContainer);
			}

			// Add the new key
			try
			{
				lock (typeof(TouchProviderManager))
				{
					TouchProviderList.Add(touchProviderContainer, touchProvider);
				}

				TouchProviderManager.BumpTouchProviderListVersionNumber();
				TouchProviderManager.NotifyIUltraControlElementsOfRegChange(touchProvider, touchProviderContainer);
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Unregisters the provided <see cref="ContainerControl"/> so that its touch metrics map will no longer be used.
		/// </summary>
		public static bool UnRegisterTouchProvider(ContainerControl touchProviderContainer)
		{
			if (false == TouchProviderList.ContainsKey(touchProviderContainer))
			{
				// Removing a container that is not registered counts as success.
				return true;
			}
			
			try
			{
				lock (typeof(TouchProviderManager))
				{
					TouchProviderList.Remove(touchProviderContainer);
				}

				TouchProviderManager.BumpTouchProviderListVersionNumber();
				// A null provider tells the controls that this container no longer has a provider.
				TouchProviderManager.NotifyIUltraControlElementsOfRegChange(null, touchProviderContainer);

				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Unregisters the provided <see cref="IContainer"/> so that its touch metrics map will no longer be used.
		/// </summary>
		public static bool UnRegisterTouchProvider(IContainer touchProviderContainer)
		{
			if (false == TouchProviderList.ContainsKey(touchProviderContainer))
			{
				return true;
			}

			try
			{
				lock (typeof(TouchProviderManager))
				{
					TouchProviderList.Remove(touchProviderContainer);
				}

				TouchProviderManager.BumpTouchProviderListVersionNumber();
				TouchProviderManager.NotifyIUltraControlElementsOfRegChange(null, touchProviderContainer);

				return true;
			}
			catch
			{
				return false;
			}
		}

        private static void BumpTouchProviderListVersionNumber()
        {
			lock(typeof(TouchProviderManager))
                TouchProviderManager.touchProviderListVersion += 1;
        }

        private static void InternalDirtyUltraControlElementsInContainer(Control touchProviderContainer, bool invalidate)
        {
            // Recurses through the whole control tree, telling every ISupportTouchMetrics control
            // at every depth.
            foreach(Control control in touchProviderContainer.Controls)
            {
                if (control is ISupportTouchMetrics)
                    ((ISupportTouchMetrics)control).OnTouchProviderStateChange(invalidate);

                InternalDirtyUltraControlElementsInContainer(control, invalidate);
            }

            // We must also check owned forms since they are not contained in the Controls collection.
            //
            Form form = touchProviderContainer as Form;

            if (form != null)
            {
                foreach (Form ownedForm in form.OwnedForms)
                    InternalDirtyUltraControlElementsInContainer(ownedForm, invalidate);

                // The MDI children are not contained in the Controls collection either, so
                // process them and their controls as well.
                //
                foreach (Form mdiChild in form.MdiChildren)
                    InternalDirtyUltraControlElementsInContainer(mdiChild, invalidate);
            }
        }

        private static void InternalDirtyUltraControlElementsInContainer(IContainer touchProviderContainer, bool invalidate)
        {
            foreach (IComponent component in touchProviderContainer.Components)
            {
                if (component is ISupportTouchMetrics)
                    ((ISupportTouchMetrics)component).OnTouchProviderStateChange(invalidate);
            }
        }

		private static void NotifyIUltraControlElementsOfRegChange(ITouchProvider touchProvider, Control touchProviderContainer)
		{
			// This walks only Controls; owned forms and MDI children are not reached, unlike the
			// dirtying walk above.
			foreach (Control control in touchProviderContainer.Controls)
			{
				if (control is ISupportTouchMetrics)
					((ISupportTouchMetrics)control).OnTouchProviderRegistrationChanged(touchProvider, TouchProviderManager.TouchProviderListVersion);

				TouchProviderManager.NotifyIUltraControlElementsOfRegChange(touchProvider, control);
			}
		}

		private static void NotifyIUltraControlElementsOfRegChange(ITouchProvider touchProvider, IContainer touchProviderContainer)
		{
			// Only direct components are told; nested containers are not searched.
			foreach (IComponent component in touchProviderContainer.Components)
			{
				if (component is ISupportTouchMetrics)
					((ISupportTouchMetrics)component).OnTouchProviderRegistrationChanged(touchProvider, TouchProviderManager.TouchProviderListVersion);
			}
		}
		#endregion
    }
}
