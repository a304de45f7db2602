using System;
using Infragistics.Win.AppStyling.Definitions;
using System.ComponentModel;

namespace Infragistics.Win.AppStyling.Runtime
{
	/// <summary>
	/// Base class for a parent settings object that has CustomProperties.
	/// </summary>
	public abstract class CustomPropertyOwnerSettingsBase : KeyedStyleSettingsBase
	{
		#region Private Members

		CustomPropertyInfo info;
		CustomPropertyManager customProps;
		int loadedAssemblyVersion;

		#endregion //Private Members

		#region Constructor

		/// <summary>
		/// The info receives the flushed custom property values and color categories.
		/// </summary>
		internal CustomPropertyOwnerSettingsBase(StyleSetSettings owner, string name, CustomPropertyInfo info)
			: base(owner, name)
		{
			this.info = info;
		}

		#endregion //Constructor 

		#region Public Members

		#region Properties

			#region CustomProperties

		/// <summary>
		/// Returns the CustomPropertyManager
		/// </summary>

		public CustomPropertyManager CustomProperties
		{
			get
			{
				if (this.customProps == null)
				{
					this.customProps = new CustomPropertyManager(this);
					this.customProps.PropertyChanged += this.OnCustomPropertyChanged;
				}

				// Repopulates only while the manager is empty and the loaded assembly version has
				// changed, so the definitions are loaded once per version.
				if (this.customProps.PropertyCount == 0 && this.loadedAssemblyVersion != StyleManager.LoadedAssemblyVersion)
				{
					this.loadedAssemblyVersion = StyleManager.LoadedAssemblyVersion;

					// get the application style props from the global catalog
					AppStyleProperty[] globalProps = this.GetPropertiesDefinitions();

					if (null != globalProps)
					{
						// cause a populating to occur from the global info as a starting point
						this.customProps.Initialize(globalProps);

						// and then load the custom props from us
						if (this.info.HasCustomProperties)
						{
							// Unhooks the change handler while stored values are loaded so the
							// load itself does not raise handled changes.
							this.customProps.PropertyChanged -= this.OnCustomPropertyChanged;

							for (int i = 0; i < globalProps.Length; i++)
							{
								AppStyleProperty global = globalProps[i];

								string value;

								// Only properties present in both the global definitions and this
								// info are loaded.
								if (this.info.TryGetProperty(global.PropertyName, out value))
								{
									AppStylePropertyConverter converter = global.ConverterResolved;

									try
									{
										// A stored value that fails to convert is skipped and the
										// property keeps its initialized value.
										object converted = converter.ConvertFromString(global, value);
										this.customProps[global.PropertyName] = converted;
									}
									catch (System.Exception)
									{
									}
								}
							}

							this.customProps.PropertyChanged += this.OnCustomPropertyChanged;
						}

						// if we're wired to a custom color category, initialize the color category on each 
						// custom property that can support it
						this.InitializeColorCategory(true);

						// Refreshes type descriptor caches so property grids see the newly
						// populated properties.
						System.ComponentModel.TypeDescriptor.Refresh(this.customProps);
					}
				}

				return this.customProps;
			}
		}

		#endregion //CustomProperties

		#endregion //Properties

		#region Methods

		#region Reset

		/// <summary>
		/// Resets the settings to their initial values.
		/// </summary>
		public virtual void Reset()
		{
			this.CustomProperties.Reset();	
		}

		#endregion //Reset	
    
		#region ShouldSerialize

		/// <summary>
		/// Returns true if this object needs to be serialized.
		/// </summary>
		public virtual bool ShouldSerialize()
		{
			// Flushes first so the info reflects current custom property values before it is
			// asked.
			this.Flush();

			if (null != this.customProps && this.customProps.ShouldSerialize())
				return true;

			return this.info.ShouldSerialize();
		}

		#endregion // ShouldSerialize	

		#endregion //Methods

		#endregion //Public Members

		#region Internal Members

		#region Properties

		#region Library

		internal ApplicationStyleLibrary Library
		{
			get { return this.Owner.Owner; }
		}

		#endregion //Library

		#endregion //Properties

		#region Methods

		#region Flush

		/// <summary>
		/// Writes serializable custom properties to the info, with their color category names, and
		/// removes the rest from it.
		/// </summary>
		internal void Flush()
		{
			string[] names = this.CustomProperties.GetPropertyNames();

			for (int i = 0; i < names.Length; i++)
			{
				string name = names[i];

				// if the property should serialize - call GetValueAsString and store it
				if (this.CustomProperties.ShouldSerialize(name))
				{
					try
					{

						string valueAsText = this.CustomProperties.GetValueAsString(name);
						info.SetProperty(name, valueAsText);

						ColorCategory cc = this.CustomProperties.GetColorCategory(name);
						info.SetColorCategory(name, cc != null ? cc.Name : null);
					}
					catch (Exception)
					{
						// A property whose value cannot be written is skipped and the rest are
						// still flushed.
						continue;
					}
				}
				else
				{
					this.info.RemoveProperty(name);
				}
			}
		}

		#endregion //Flush	

		#region GetPropertiesDefinitions

		/// <summary>
		/// Should be implemented to provide an array of AppStyleProperty instances for the object.
		/// </summary>
		internal abstract Infragistics.Win.AppStyling.Definitions.AppStyleProperty[] GetPropertiesDefinitions();

		#endregion //GetPropertiesDefinitions

		#region OnCustomPropertyChanged

		private void OnCustomPropertyChanged(object sender, CustomPropertyChangedEventArgs e)
		{
		}

		#endregion //OnCustomPropertyChanged	
    
		#region InitializeColorCategory

		internal void InitializeColorCategory()
		{
			this.InitializeColorCategory(false);
		}

		/// <summary>
		/// With reInitialize, the category is reloaded from the info's category ID when it differs;
		/// otherwise a category that no longer matches the library is reset to Default.
		/// </summary>
		private void InitializeColorCategory(bool reInitialize)
		{
			// get the property definitions for this object
			AppStyleProperty[] appProps = this.GetPropertiesDefinitions();

			// if there are any properties then we need to check each property 
			// to see if we need to get a color category for them
			if (null != appProps)
			{
				for (int i = 0; i < appProps.Length; i++)
				{
					AppStyleProperty appProp = appProps[i];

					ColorCategory cc;
					string colorCategoryID = info.GetColorCategory(appProp.PropertyName);

					if (reInitialize)
					{
						// We should compare the current category ID before we create another default category.
						cc = this.CustomProperties.GetColorCategory(appProp.PropertyName);

						ApplicationStyleLibrary library = this.Library;
						if (cc == null || !cc.IsSameColorCategory(colorCategoryID, library))
						{
							// Without a library there is nothing to resolve the ID against, so the
							// category is cleared.
							if (library != null)
								cc = library.ColorCategories.GetColorCategory(colorCategoryID);
							else
								cc = null;

							this.customProps.SetColorCategory(appProp.PropertyName, cc);
						}
					}
					else if (null != (cc = this.CustomProperties.GetColorCategory(appProp.PropertyName)) && cc.IsSameColorCategory(cc.Name, this.Library) == false)
					{
						this.customProps.SetColorCategory(appProp.PropertyName, ColorCategory.Default);
					}
				}
			}
		}

		#endregion //InitializeColorCategory	
    
		#endregion //Methods

		#endregion //Internal Members
	}
}
