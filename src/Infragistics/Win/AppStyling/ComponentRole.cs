using System;
using System.Threading;
using System.ComponentModel;
using System.Diagnostics;

namespace Infragistics.Win.AppStyling
{
	/// <summary>
	/// Represents a set of roles applied to a internal control/component to define its overall appearance.
	/// </summary>
	public abstract class ComponentRole : Infragistics.Shared.DisposableObject
	{
		#region Private Members

		/// <summary>
		/// The cached fields below (manager, info, cachedRoles, styleSetNameResolved) are rebuilt
		/// by VerifyCache and wiped by ClearCache.
		/// </summary>
		private string styleSetName = string.Empty;
		private StyleManager manager;
		/// <summary>
		/// StyleVersion seen when info was built; a different current version forces a rebuild.
		/// </summary>
		private int managerVersion;
		private ComponentStyleInfo info;
		private string[] roleNames;
		private UIRole[] cachedRoles;
		private ResolutionOrderInfo resolutionOrderInfo;
		private StylePropertyCache propertyCache;
		private string name;
		private Component component;
		private bool enabled = true;
		private string styleSetNameResolved;
		private readonly object SyncObject = new object();
		private string styleLibraryName = string.Empty;

		#endregion // Private Members

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="ComponentRole"/>.
		/// </summary>
		protected ComponentRole(Component component, string componentRoleName)
		{
			if (componentRoleName == null)
				throw new ArgumentNullException("componentRoleName");

			if (component == null)
				throw new ArgumentNullException("component");

			// Subscribes to a static event, which holds this object alive until OnDispose
			// unsubscribes.
			Infragistics.Win.AppStyling.StyleManager.StyleChanged += new StyleChangedEventHandler(OnAppStyleChanged);
			// A size of 0 means no property values are kept until PropertiesCacheCount is raised.
			this.propertyCache = new StylePropertyCache(0);

			// Cache the name in an interned string.
			this.name = string.Intern(componentRoleName);

			// Cache the component.
			this.component = component;
		}
		#endregion // Constructor

		#region Base Class Overrides

		#region OnDispose

		/// <summary>
		/// Called when this object is disposed.
		/// </summary>
		protected override void OnDispose()
		{
			Infragistics.Win.AppStyling.StyleManager.StyleChanged -= new StyleChangedEventHandler(OnAppStyleChanged);
			this.ClearCache(false);
		}
		#endregion //OnDispose

		#endregion //Base Class Overrides

		#region Properties

		/// <summary>
		/// Returns the component associated with the instance.
		/// </summary>
		public Component Component
		{
			get { return this.component; }
		}

		/// <summary>
		/// Returns the component role name associated with the role.
		/// </summary>
		public string Name
		{
			get { return this.name; }
		}

		/// <summary>
		/// Retrieves the resolvoed value to determine which <see cref="Infragistics.Win.AppStyling.ComponentStyleInfo"/> property value should be used first.
		/// </summary>
		public ResolutionOrder ResolutionOrder
		{
			get
			{
				this.VerifyCache();
				return this.info.ResolutionOrder;
			}
		}

		/// <summary>
		/// Retrieves the resolvoed <see cref="DefaultableBoolean"/> UseFlatMode value this <see cref="ComponentRole"/>
		/// instance represents.
		/// </summary>
		public DefaultableBoolean UseFlatMode
		{
			get
			{
				this.VerifyCache();
				return this.info.UseFlatMode;
			}
		}

		/// <summary>
		/// Retrieves the resolvoed <see cref="DefaultableBoolean"/> UseOsThemes value this <see cref="ComponentRole"/>
		/// instance represents.
		/// </summary>
		public DefaultableBoolean UseOsThemes
		{
			get
			{
				this.VerifyCache();
				return this.info.UseOsThemes;
			}
		}

		/// <summary>
		/// Retrieves the resolvoed <see cref="UIElementButtonStyle"/> ButtonStyle value this <see cref="ComponentRole"/>
		/// instance represents.
		/// </summary>
		public UIElementButtonStyle ButtonStyle
		{
			get
			{
				this.VerifyCache();
				return this.info.ButtonStyle;
			}
		}

		/// <summary>
		/// Retrieves the resolvoed <see cref="HeaderStyle"/> HeaderStyle value this <see cref="ComponentRole"/>
		/// instance represents.
		/// </summary>
		public HeaderStyle HeaderStyle
		{
			get
			{
				this.VerifyCache();
				return this.info.HeaderStyle;
			}
		}

		/// <summary>
		/// Retrieves the resolvoed <see cref="ViewStyle"/> value this <see cref="ComponentRole"/> 
		/// instance represents.
		/// </summary>
		public ViewStyle ViewStyle
		{
			get 
			{ 
				this.VerifyCache();
				return this.info.ViewStyle; 
			}
		}

		/// <summary>
		/// Specifies the <see cref="StyleSetBase"/>.<see cref="StyleSetBase.Name"/> applied to the control that is using AppStyling.
		/// </summary>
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
					this.ClearCache(true);
				}
			}
		}

		/// <summary>
		/// Returns the resolved/applicable <see cref="StyleSetName"/> applied to the control that is using AppStyling.
		/// </summary>
		public string StyleSetNameResolved
		{
			get 
			{
				// A null field means not resolved yet; an unresolved name is stored as empty so
				// the lookup is not repeated.
				if (this.styleSetNameResolved == null)
				{
					this.styleSetNameResolved = StyleManager.GetResolvedStyleSetName(this, true);
					if (this.styleSetNameResolved == null)
						this.styleSetNameResolved = string.Empty;
				}
				return this.styleSetNameResolved;
			}
		}

        /// <summary>
        /// Determines if application styling is used for the appearance properties of the component. The default value is <b>true</b>.
        /// </summary>
        /// <seealso cref="StyleLibraryName"/>
        /// <seealso cref="StyleSetName"/>
        public bool Enabled
        {
            get { return this.enabled; }
            set
            {
                if (value != this.enabled)
                {
                    this.enabled = value;
                    this.ClearCache(true);
                }
            }
        }

		/// <summary>
		/// Returns the <see cref="StyleManager"/> containing this component role.
		/// </summary>
		public StyleManager StyleManager
		{
			get
			{
				this.VerifyCache();
				return this.manager;
			}
		}

		/// <summary>
		/// Gets/sets the number of entries to maintain in the cache of recently accessed properties.
		/// </summary>
		/// <value>Same as the value of the last call to <see cref="PropertiesCacheCount"/>. Default is 0.</value>
		/// <remarks>
		/// <para class="body">This property controls how many items to maintain in the cache of recently accessed properties.</para>
		/// <para class="body">The cache is a simple MRU list. When a property's value is first accessed, 
		/// it will be cached if this property has been set to value greater than 0. As the cache fills up,
		/// the least recently used values are discarded.</para>
		/// <para class="body">Caching the last accessed values can save overhead when a properties of various controls in an application are repeatedly changed
		/// from one value to another. A larger cache would keep the first and second values so that subsequent calls could use the cache rather 
		/// than having to access the AppStylist and potentially re-resolve property values. The trade-off is the storage overhead of the cached items.</para>
		/// </remarks>
		/// <seealso cref="Enabled"/>
		/// <seealso cref="StyleLibraryName"/>
		/// <seealso cref="StyleSetName"/>
		public int PropertiesCacheCount
		{
			get { return this.propertyCache.PropertiesCacheCount; }
			set
			{
				// Resizing replaces the cache, so every cached value is lost.
				if (value != this.PropertiesCacheCount)
					this.propertyCache = new StylePropertyCache(value);
			}
		}

		/// <summary>
		/// Returns/sets the name of the <see cref="StyleLibrary"/> containing the <see cref="StyleSetBase"/> whose properties would be applied to the control.
		/// </summary>
		public string StyleLibraryName
		{
			get { return this.styleLibraryName; }
			set
			{
				if (value == null)
					value = string.Empty;

				if (value != this.styleLibraryName)
				{
					this.styleLibraryName = value;
					this.ClearCache(true);
				}
			}
		}
		#endregion //Properties

		#region Row Layout Styles
		#region CheckBoxGlyphInfo
		/// <summary>
		/// Returns the cached value of <see cref="Infragistics.Win.AppStyling.ComponentStyleInfo.CheckBoxGlyphInfo"/>.
		/// </summary>
		public GlyphInfoBase CheckBoxGlyphInfo
		{
			get
			{
				this.VerifyCache();
				return this.info.CheckBoxGlyphInfo;
			}
		}
		#endregion //CheckBoxGlyphInfo

		#region RadioButtonGlyphInfo
		/// <summary>
		/// Returns the cached value of <see cref="Infragistics.Win.AppStyling.ComponentStyleInfo.RadioButtonGlyphInfo"/>.
		/// </summary>
		public GlyphInfoBase RadioButtonGlyphInfo
		{
			get
			{
				this.VerifyCache();
				return this.info.RadioButtonGlyphInfo;
			}
		}
		#endregion //RadioButtonGlyphInfo
		#endregion //Row Layout Styles

		#region Methods

		#region PUBLIC

		#region ClearCache
		private void ClearCache(bool notifyOwner)
		{
			// TryEnter skips the clearing if another thread is inside VerifyCacheImpl; that
			// rebuild then produces current values anyway.
			if (Monitor.TryEnter(this.SyncObject))
			{
				try
				{
					this.cachedRoles = null;
					this.manager = null;
					this.info = null;
					this.styleSetNameResolved = null;
					this.ClearCachedPropertyValues();
				}
				finally
				{
					Monitor.Exit(this.SyncObject);
				}
			}

			// Owner notification runs even when the clearing was skipped, and runs outside the
			// lock.
			if (notifyOwner)
			{
				// Raise the "non-style displaypropertychanged".
				this.OnStyleChanged();

				#region Raise ResetUIElementRoot of component/control owner
				// Only these two owner types have their element tree reset; other components get
				// only OnStyleChanged.
				if (this.component is UltraControlBase)
					((UltraControlBase)this.component).OnAppStyleChanged();
				else if (this.component is UltraComponentControlManagerBase)
					((UltraComponentControlManagerBase)this.component).OnAppStyleChanged();
				#endregion //Raise ResetUIElementRoot of component/control owner

				// Clear cache for all child Component Roles.
				this.OnStyleCachedCleared();
			}
		}
		#endregion // ClearCache

		#region GetResolutionOrderInfo

		/// <summary>
		/// Retrieves the object specifying the order for resolving property values.
		/// </summary>
		/// <returns>Returns the object indicating how the property values for the a missing, visually transparent, or default color value.</returns>
		/// <seealso cref="ResolutionOrder"/>
		public ResolutionOrderInfo GetResolutionOrderInfo()
		{
			this.VerifyCache();
			return this.resolutionOrderInfo;
		}


		/// <summary>
		/// Retrieves the object specifying the order for resolving property values.
		/// </summary>
		/// <param name="role">The role being queried. If null, then the resolution order 
		/// defaults to specifying just the control's value.</param>
		/// <returns>Returns the object indicating how the property values for 
		/// the control and AppStylist should be examined.</returns>
		/// <seealso cref="ComponentRole.ResolutionOrder"/>
		public static ResolutionOrderInfo GetResolutionOrderInfo(ComponentRole role)
		{
			if (role != null)
				return role.GetResolutionOrderInfo();
			else 
				return ResolutionOrderInfo.ControlOnly;
		}		
		#endregion //GetResolutionOrderInfo		

		#endregion //PUBLIC

		#region INTERNAL

		#region GetProperty

		/// <summary>
		/// Returns the value of the property name specified.
		/// </summary>
		/// <param name="propertyName">The specified property name.</param>
		/// <returns>The value of the property.</returns>
		public object GetProperty(string propertyName)
		{
			return this.StyleManager.GetComponentPropertyValue(this.Name, propertyName);
		}

		/// <summary>
		/// Returns the value of the property name specified of the shared object specified.
		/// </summary>
		/// <param name="sharedObjectName">The name of the shared object.</param>
		/// <param name="propertyName">The specified property name.</param>
		/// <returns>The value of the property.</returns>
		public object GetProperty(string sharedObjectName, string propertyName)
		{
			return this.StyleManager.GetSharedObjectPropertyValue(this, sharedObjectName, propertyName);
		}

		/// <summary>
		/// Method used to check if a value exists for a given property name.
		/// </summary>
		/// <param name="propertyName">Name of the property</param>
		/// <returns>True if a value exists in the style library for the property name, else false.</returns>
		public bool HasProperty(string propertyName)
		{
			this.VerifyCache();

			// Without custom properties the answer is false and the name is not checked.
			if (this.info.HasCustomProperties)
				return this.info.HasPropertyValue(propertyName);

			return false;
		}

		#endregion //GetProperty

		#region GetRole

		/// <summary>
		/// Returns the specified <see cref="UIRole"/>.
		/// </summary>
		/// <param name="roleName">Name of the role being requested.</param>
		/// <returns></returns>
		public UIRole GetRole(string roleName)
		{
			return this.StyleManager.GetRole(this, roleName);
		}

		/// <summary>
		/// Returns the specified <see cref="UIRole"/>.
		/// </summary>
		/// <param name="cachedRoleIndex">The index of the cached role being requested.</param>
		/// <returns></returns>
		public UIRole GetRole(int cachedRoleIndex)
		{
			// The role array is sized from GetRoleNames once; a null from the default
			// implementation gives a zero-length array, so any index throws.
			if (this.cachedRoles == null)
			{
				this.roleNames = this.GetRoleNames();
				int length = (this.roleNames != null) ? this.roleNames.Length : 0;
				this.cachedRoles = new UIRole[length];
			}

			UIRole role;

			// check if we have the role cached
			role = this.cachedRoles[cachedRoleIndex];
			// Roles are fetched lazily per index and kept until ClearCache drops the array.
			if (null == role)
			{
				string roleName = this.roleNames[cachedRoleIndex];
				role = this.cachedRoles[cachedRoleIndex] = this.GetRole(roleName);
			}

			Debug.Assert(null != role);

			return role;
		}

		/// <summary>
		/// Returns the array of role names.
		/// </summary>
		/// <returns>The name of the roles included in a component role.</returns>
		protected virtual string[] GetRoleNames()
		{
			return null;
		}
		#endregion //GetRole

		#region OnAppStyleChanged
		private void OnAppStyleChanged(object sender, StyleChangedEventArgs e)
		{
			// Fires on whatever thread raised StyleManager.StyleChanged.
			System.ComponentModel.ISynchronizeInvoke serializeInvoke = this.SynchronizingObject;

			if (serializeInvoke != null)
			{
				// if required, invoke ourselves on the owning control's thread.
				if (serializeInvoke.InvokeRequired)
				{
					try
					{
						// Marshals synchronously to the control's thread; failures such as a
						// control without a handle are ignored and the cache is left as it is.
						serializeInvoke.Invoke(new StyleChangedEventHandler(OnAppStyleChanged), new object[] { sender, e });
					}
					catch (Exception)
					{
					}

					return;
				}

				// A change that names a different library is ignored; a null library name means
				// every role reacts.
				if (e.StyleSetLibrary != null && e.StyleSetLibrary != this.styleLibraryName)
					return;
			}

			// Without a synchronizing object the cache is still cleared, but the owner is not
			// notified.
			this.ClearCache(serializeInvoke != null ? this.enabled : false);
		}

		#endregion // OnAppStyleChanged

		#region VerifyCache
		private void VerifyCache()
		{
			// Cheap check done on every property read; the locked rebuild runs only when there is
			// no manager or its version moved.
			if (this.manager == null || this.managerVersion != this.manager.StyleVersion)
				this.VerifyCacheImpl();
		}

		private void VerifyCacheImpl()
		{
			Monitor.Enter(this.SyncObject);
			try
			{
				this.manager = StyleManager.FromComponentRole(this);
				// FromComponentRole may return null; the version is then left at 0.
				this.managerVersion = this.manager != null ? this.manager.StyleVersion : 0;

				this.info = manager != null ? manager.CreateComponentStyleInfo(this) : ComponentStyleInfo.Empty;

				this.resolutionOrderInfo = new ResolutionOrderInfo(this.info.ResolutionOrder);
			}
			finally
			{
				Monitor.Exit(this.SyncObject);
			}
		}
		#endregion //VerifyCache

		#endregion //INTERNAL

		#region Setting Cached Property Values

		/// <summary>
		/// Gets the cached property value if the property is being requested.
		/// </summary>
		/// <param name="propertyIndex">The index of the property in the <see cref="Infragistics.Win.AppStyling.StylePropertyCache"/> slots.</param>
		/// <param name="value">The cached property.</param>
		public bool GetCachedProperty(int propertyIndex, out object value)
		{
			return this.propertyCache.GetCachedProperty(propertyIndex, out value);
		}

		/// <summary>
		/// Method to clear the cache in the AppStylistUIAdapter.
		/// </summary>
		public void ClearCachedPropertyValues()
		{
			this.propertyCache.ClearCachedPropertyValues();
		}

		/// <summary>
		/// Cache the appropriate property value according to the resolution order, and return the cached value.
		/// </summary>
		/// <param name="propertyIndex">The index of the property in the <see cref="Infragistics.Win.AppStyling.StylePropertyCache"/> slots.</param>
		/// <param name="propertyName">The property name in the AppStyling object.</param>
		/// <param name="controlValue">The property value in the control.</param>
		/// <param name="defaultValue">The default value.</param>
		/// <param name="resolveValue">The resolved default value.</param>
		public object CachePropertyValue(int propertyIndex, string propertyName, 
			object controlValue, object defaultValue, object resolveValue)
		{
			return this.CachePropertyValue(propertyIndex, propertyName, controlValue, new object[] { defaultValue }, resolveValue);
		}

		/// <summary>
		/// Cache the appropriate property value according to the resolution order, and return the cached value.
		/// </summary>
		/// <param name="propertyIndex">The index of the property in the <see cref="Infragistics.Win.AppStyling.StylePropertyCache"/> slots.</param>
		/// <param name="propertyName">The property name in the AppStyling object.</param>
		/// <param name="controlValue">The property value in the control.</param>
		/// <param name="defaultValues">The array of possible default values to check.</param>
		/// <param name="resolveValue">The resolved default value.</param>
		public object CachePropertyValue(int propertyIndex, string propertyName,
			object controlValue, object[] defaultValues, object resolveValue)
		{
			object styleValue = this.GetProperty(propertyName);

			return this.CachePropertyValue(styleValue, controlValue, defaultValues, resolveValue, propertyIndex);
		}

		/// <summary>
		/// Uses the specified <see cref="ResolutionOrderInfo"/> to determine which value to use to cache and returns the value.
		/// </summary>
		/// <param name="styleValue">The value from the library.</param>
		/// <param name="controlValue">The control value usually stored in a property.</param>
		/// <param name="defaultValue">Value considered to be the default value.</param>
		/// <param name="resolveValue">The value to return when both values are default.</param>
		/// <param name="propertyIndex">The index to store the cache at.</param>
		/// <returns>The cached property value instance holds the final property value to return.</returns>
		public object CachePropertyValue(object styleValue, object controlValue,
			object defaultValue, object resolveValue, int propertyIndex)
		{
			return this.CachePropertyValue(styleValue, controlValue, new object[] { defaultValue }, resolveValue, propertyIndex);
		}

		/// <summary>
		/// Uses the specified <see cref="ResolutionOrderInfo"/> to determine which value to use to cache and returns the value.
		/// </summary>
		/// <param name="styleValue">The value from the library.</param>
		/// <param name="controlValue">The control value usually stored in a property.</param>
		/// <param name="defaultValues">Array of values that are considered to be default values.</param>
		/// <param name="resolveValue">The value to return when both values are default.</param>
		/// <param name="propertyIndex">The index to store the cache at.</param>
		/// <returns>The cached property value instance holds the final property value to return.</returns>
		public object CachePropertyValue(object styleValue, object controlValue,
			object[] defaultValues, object resolveValue, int propertyIndex)
		{
			// Now use the resolution order to determine which value should win.
			ResolutionOrder order = this.ResolutionOrder;
			object cachedValue;

			// Default and unknown values resolve like ApplicationThenControl. With
			// ControlThenApplication, a control value equal to a default falls back to the library
			// value.
			switch (order)
			{
				case ResolutionOrder.ControlThenApplication:
					cachedValue = StylePropertyCache.IsValueDefault(defaultValues, controlValue) 
						? styleValue : controlValue;
					break;
				case ResolutionOrder.Default:
				case ResolutionOrder.ApplicationThenControl:
				default:
					cachedValue = StylePropertyCache.IsValueDefault(defaultValues, styleValue) 
						? controlValue : styleValue;
					break;
				case ResolutionOrder.ApplicationOnly:
					cachedValue = styleValue;
					break;
				case ResolutionOrder.ControlOnly:
					cachedValue = controlValue;
					break;
				case ResolutionOrder.None:
					cachedValue = null;
					break;
			}

			// Whichever value wins, a default result becomes resolveValue; with None this happens
			// when null is among the defaults.
			if (StylePropertyCache.IsValueDefault(defaultValues, cachedValue))
				cachedValue = resolveValue;

			this.propertyCache.CachePropertyValue(propertyIndex, cachedValue);

			return cachedValue;
		}

		#endregion //Setting Cached Property Values

		#region Properties

		/// <summary>
		/// Returns the instance's <see cref="ISynchronizeInvoke"/> object.
		/// </summary>
		protected abstract ISynchronizeInvoke SynchronizingObject { get; }
		#endregion //Properties

		#region Events
		/// <summary>
		/// Called by derived class after the style has been changed.
		/// </summary>
		protected abstract void OnStyleChanged();

		/// <summary>
		/// Invoked after the shared style cache has been cleared.
		/// </summary>
		protected virtual void OnStyleCachedCleared()
		{
		}
		#endregion //Events

		#endregion //Methods
	}
}
