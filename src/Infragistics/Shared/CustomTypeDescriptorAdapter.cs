using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using Attribute = System.Attribute;

namespace Infragistics.Shared
{

	/// <summary>
	/// Custom type descriptor adapter. The CustomTypeDescriptorAdapter overrides the 
	/// methods defined by GlobalCustomTypeDescriptor, replacing them with equivalent methods 
	/// exposing the adapter to clients.
	/// </summary>
	public abstract class CustomTypeDescriptorAdapter : ICustomTypeDescriptor
	{
		#region Surrogate(s)

		/// <summary>
		/// Passed to the wrapped converters and editors in place of the grid's context. It hides
		/// the adapter, so they see the real component and the real property descriptor.
		/// </summary>
		class SurrogateTypeDescriptorContext : ITypeDescriptorContext
		{
			public SurrogateTypeDescriptorContext(ITypeDescriptorContext context)
			{
				this.original = context;
			}

			#region ITypeDescriptorContext Members


			public void OnComponentChanged()
			{
				this.original.OnComponentChanged();
			}

			public bool OnComponentChanging()
			{
				return this.original.OnComponentChanging();
			}

			public System.ComponentModel.IContainer Container
			{
				get { return this.original.Container; }
			}

			public object Instance
			{
				get 
				{ 
					// A context whose instance is an adapter reports the wrapped component
					// instead.
					object instance = original.Instance;
					if (instance is CustomTypeDescriptorAdapter)
						instance = ((CustomTypeDescriptorAdapter)instance).Component;
					return instance;
				}
			}

			public PropertyDescriptor PropertyDescriptor
			{
				get 
				{ 
					PropertyDescriptor descriptor = this.original.PropertyDescriptor;
					// A surrogate descriptor is swapped for the descriptor it was created from.
					if (descriptor is SurrogatePropertyDescriptor)
						return ((SurrogatePropertyDescriptor)descriptor).OriginalDescriptor;
					return descriptor;
				}
			}

			#endregion

			#region IServiceProvider Members

			public object GetService(Type serviceType)
			{
				// A null original context yields no services rather than throwing.
				if (this.original == null)
					return null;
				return this.original.GetService(serviceType);
			}

			#endregion

			private ITypeDescriptorContext original;
		}

		/// <summary>
		/// Wraps a converter so that every call receives an unwrapped context and unwrapped values.
		/// </summary>
		class SurrogateTypeConverter : TypeConverter
		{
			private TypeConverter original;

			public SurrogateTypeConverter(TypeConverter original)
			{
				this.original = original;
			}

			public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
			{
				return this.original.CanConvertFrom(SurrogateTypeConverter.GetActualContext(context), sourceType);
			}

			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
			{
				return this.original.CanConvertTo(SurrogateTypeConverter.GetActualContext(context), destinationType);
			}

			public static object GetActualValue(object value)
			{
				if (value is CustomTypeDescriptorAdapter)
					return ((CustomTypeDescriptorAdapter)value).Component;
				return value;
			}

			public static ITypeDescriptorContext GetActualContext(ITypeDescriptorContext context)
			{
				// A null context is passed on as null, not wrapped.
				if (context == null)
					return context;
				return new SurrogateTypeDescriptorContext(context);
			}

			public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
			{
				return this.original.ConvertFrom(SurrogateTypeConverter.GetActualContext(context), culture, SurrogateTypeConverter.GetActualValue(value));
			}

			public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
			{
				return this.original.ConvertTo(SurrogateTypeConverter.GetActualContext(context), culture, SurrogateTypeConverter.GetActualValue(value), destinationType);
			}

			public override object CreateInstance(ITypeDescriptorContext context, System.Collections.IDictionary propertyValues)
			{
				return this.original.CreateInstance(SurrogateTypeConverter.GetActualContext(context), propertyValues);
			}

			public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
			{
				return this.original.GetCreateInstanceSupported(SurrogateTypeConverter.GetActualContext(context));
			}

			public override System.ComponentModel.PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
			{
				PropertyDescriptorCollection properties = this.original.GetProperties(SurrogateTypeConverter.GetActualContext(context), 
					SurrogateTypeConverter.GetActualValue(value), attributes);

				// When the value is an adapter, the child properties are filtered and re-wrapped
				// through that adapter. This keeps nested grid levels showing surrogate
				// descriptors. Any other value gets the original collection back.
				if (properties != null && properties.Count > 0 && value is CustomTypeDescriptorAdapter)
				{
					properties = ((CustomTypeDescriptorAdapter)value).GetFilteredProperties(properties, attributes);
				}
				return properties;
			}

			public override bool GetPropertiesSupported(ITypeDescriptorContext context)
			{
				return this.original.GetPropertiesSupported(SurrogateTypeConverter.GetActualContext(context));
			}

			public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				return this.original.GetStandardValues(SurrogateTypeConverter.GetActualContext(context));
			}

			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
			{
				return this.original.GetStandardValuesExclusive(SurrogateTypeConverter.GetActualContext(context));
			}

			public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				return this.original.GetStandardValuesSupported(SurrogateTypeConverter.GetActualContext(context));
			}

			public override bool IsValid(ITypeDescriptorContext context, object value)
			{
				return this.original.IsValid(SurrogateTypeConverter.GetActualContext(context), 
					SurrogateTypeConverter.GetActualValue(value));
			}
		}

		/// <summary>
		/// Stands in for a property of the wrapped component. Values are read and written on the
		/// unwrapped component. Values that are read pass through the adapter's WrapPropertyValue.
		/// </summary>
		class SurrogatePropertyDescriptor : PropertyDescriptor
		{
			private PropertyDescriptor originalProperty;
			private CustomTypeDescriptorAdapter adapter;
			private string localizedDisplayName;

			public SurrogatePropertyDescriptor(string name, Attribute[] attribs, 
				PropertyDescriptor originalProperty, CustomTypeDescriptorAdapter adapter, 
				string localizedDisplayName) : base(name, attribs)
			{
				this.originalProperty = originalProperty;
				this.adapter = adapter;
				this.localizedDisplayName = localizedDisplayName;
			}

			

			public override void SetValue(object component, object value)
			{
				// The grid passes the adapter as the component. It must be unwrapped, because the
				// original descriptor only works against the real component type.
				this.originalProperty.SetValue(Unwrap(component), value);
			}

			public override object GetValue(object component)
			{
				object value = this.originalProperty.GetValue(Unwrap(component));
				
                
                
                // Lets a derived adapter wrap nested objects, for example in another adapter, so
                // that they are displayed with the same filtering.
                return this.adapter.WrapPropertyValue(value);
			}

			public override bool CanResetValue(object component)
			{
				return this.originalProperty.CanResetValue(Unwrap(component));
			}

			public override Type ComponentType
			{
				get { return this.originalProperty.ComponentType; }
			}

			public override bool IsReadOnly
			{
				get { return this.originalProperty.IsReadOnly; }
			}

			public override Type PropertyType
			{
				get { return this.originalProperty.PropertyType; }
			}

			public override bool ShouldSerializeValue(object component)
			{
				return this.originalProperty.ShouldSerializeValue(Unwrap(component));
			}

			public override void ResetValue(object component)
			{
				this.originalProperty.ResetValue(Unwrap(component));
			}

			public override void AddValueChanged(object component, EventHandler handler)
			{
				this.originalProperty.AddValueChanged(Unwrap(component), handler);
			}

			public override PropertyDescriptorCollection GetChildProperties(object component, Attribute[] filter)
			{
				return this.originalProperty.GetChildProperties(Unwrap(component), filter);
			}

			public override object GetEditor(Type editorBaseType)
			{
				object editor = this.originalProperty.GetEditor(editorBaseType);
				// UI editors are wrapped so they receive the real component and not the adapter.
				// Editors of other kinds are returned unchanged.
				if (editor is UITypeEditor)
					return new SurrogateUITypeEditor((UITypeEditor)editor);
				return editor;
			}

			public override void RemoveValueChanged(object component, EventHandler handler)
			{
				this.originalProperty.RemoveValueChanged(Unwrap(component), handler);
			}

			public override System.ComponentModel.TypeConverter Converter
			{
				get 
				{
					TypeConverter typeConverter = this.originalProperty.Converter;
				
					// For enums, the converter is taken from this descriptor's own attributes and
					// not from the original property. Those attributes can carry a replacement
					// such as LocalizedEnumConverter. Any other converter on the original is kept.
					if (this.PropertyType.IsEnum && typeConverter is EnumConverter)
						typeConverter = base.Converter;

					return new SurrogateTypeConverter( typeConverter ); 
				}
			}

			public override string ToString()
			{
				return this.originalProperty.ToString();
			}

			public override string DisplayName
			{
				get
				{
					// An empty localized name counts as absent and falls back to the original
					// display name.
					if ((!string.IsNullOrEmpty(this.localizedDisplayName)))
					{
						return this.localizedDisplayName;
					}
					else
					{
						return this.originalProperty.DisplayName;
					}
				}
			}

			public PropertyDescriptor OriginalDescriptor
			{
				get { return this.originalProperty; }
			}

			private static object Unwrap(object component)
			{
				CustomTypeDescriptorAdapter adapter = component as CustomTypeDescriptorAdapter;
				if (adapter != null)
					component = adapter.Component;
				return component;
			}

			public override int GetHashCode()
			{
				// This shares the original's hash code, so a surrogate and its original hash
				// alike.
				return this.originalProperty.GetHashCode();
			}

			public override bool Equals(object obj)
			{
				// Two surrogates compare through the base descriptor rules. Any other object is
				// compared with the original descriptor.
				if (obj is SurrogatePropertyDescriptor)
				{
					return base.Equals(obj);
				}
				else
				{
					return this.originalProperty.Equals(obj);
				}
			}
		}

		class SurrogateUITypeEditor : UITypeEditor
		{
			private UITypeEditor originalEditor;

			public SurrogateUITypeEditor(UITypeEditor originalEditor)
			{
				this.originalEditor = originalEditor;
			}

			public static ITypeDescriptorContext GetActualContext(ITypeDescriptorContext context)
			{
				if (context == null)
					return context;
				return new SurrogateTypeDescriptorContext(context);
			}

			private static object GetActualObject(object value)
			{
				CustomTypeDescriptorAdapter adapter = value as CustomTypeDescriptorAdapter;
				// Reads the field directly. This matches the Component property elsewhere.
				if (adapter != null)
					return adapter.component;
				return value;
			}

			public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
			{
				return this.originalEditor.EditValue(SurrogateUITypeEditor.GetActualContext(context),
					provider, SurrogateUITypeEditor.GetActualObject(value));
			}

			public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
			{
				return this.originalEditor.GetEditStyle(SurrogateUITypeEditor.GetActualContext(context));
			}

			public override bool GetPaintValueSupported(ITypeDescriptorContext context)
			{
				return this.originalEditor.GetPaintValueSupported(SurrogateUITypeEditor.GetActualContext(context));
			}

			public override bool IsDropDownResizable
			{
				get { return this.originalEditor.IsDropDownResizable; }
			}

			public override void PaintValue(PaintValueEventArgs e)
			{
				// The arguments are rebuilt because the context and value must be unwrapped.
				// Graphics and bounds pass through unchanged.
				PaintValueEventArgs forwardArgs = new PaintValueEventArgs(SurrogateUITypeEditor.GetActualContext(e.Context), 
					SurrogateUITypeEditor.GetActualObject(e.Value), 
					e.Graphics, e.Bounds);

				this.originalEditor.PaintValue(forwardArgs);
			}

			public override bool Equals(object obj)
			{
				if (obj is SurrogateUITypeEditor)
				{
					return base.Equals(obj);
				}
				else
				{
					return this.originalEditor.Equals (obj);
				}
			}

			public override int GetHashCode()
			{
				return this.originalEditor.GetHashCode();
			}

			public override string ToString()
			{
				return this.originalEditor.ToString();
			}
		}
	

		#endregion Surrogate(s)

		/// <summary>
		///  Initializes a new instance of the CustomTypeDescriptorAdapter class.
		/// </summary>
		/// <param name="component">The component wrapped by the custom type descriptor adapter.</param>
		protected CustomTypeDescriptorAdapter(object component) 
		{
			// Every member below dereferences the component, so null is rejected up front.
			if (component == null)
			{
				throw new ArgumentNullException("component");
			}
			this.component = component;
		}

        /// <summary>
        /// The component wrapped by the custom type descriptor adapter.
        /// </summary>
        protected object component;

        internal object Component
        {
            get
            {
                return this.component;
            }
        }

        /// <summary>
        /// Returns a TypeConverter for this object.
        /// </summary>
        /// <remarks>
        /// The base implementation of this method retrieves the TypeConverter from the 
        /// TypeDescriptor that is wrapped by this object. Derived classes should override 
        /// this method to customize its behavior.
        /// </remarks>
        /// <returns></returns>
        public virtual TypeConverter GetConverter()
        {
            // The converter is wrapped so that conversions of the adapter itself see the wrapped
            // component.
            return new SurrogateTypeConverter(TypeDescriptor.GetConverter(this.component));
        }

        /// <summary>
        /// Returns a collection of EventDescriptor instances for the attributes specified.
        /// </summary>
        /// <param name="attributes"></param>
        /// <returns></returns>
        /// <remarks>
        /// The base implementation of this method retrieves the EventDescriptorCollection from the 
        /// TypeDescriptor that is wrapped by this object. Derived classes should override 
        /// this method to customize its behavior.
        /// </remarks>
        public virtual EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this.component, attributes);
        }

        /// <summary>
        /// Returns a collection of EventDescriptor instances for this object.
        /// </summary>
        /// <remarks>
        /// The base implementation of this method retrieves the EventDescriptorCollection from the 
        /// TypeDescriptor that is wrapped by this object. Derived classes should override 
        /// this method to customize its behavior.
        /// </remarks>
        /// <returns></returns>
        public virtual EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this.component); 
        }

        /// <summary>
        /// Returns the name of this object.
        /// </summary>
        /// <remarks>
        /// The base implementation of this method retrieves the name from the 
        /// TypeDescriptor that is wrapped by this object. Derived classes should override 
        /// this method to customize its behavior.
        /// </remarks>
        /// <returns></returns>
        public virtual string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this.component);
        }

        /// <summary>
        /// Returns an owner (parent control, etc.) of this object.
        /// </summary>
        /// <param name="pd"></param>
        /// <returns>
        /// The Component instance wrapped by this object.
        /// </returns>
        /// <remarks>
        /// The base implementation of this method ignores the PropertyDescriptor instance 
        /// and returns the Component instance wrapped by this object. Derived classes should override 
        /// this method to customize its behavior.
        /// </remarks>
        public virtual object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this.component;
        }

        /// <summary>
        /// Returns a collection of custom attributes for this object.
        /// </summary>
        /// <remarks>
        /// The base implementation of this method retrieves the AttributeCollection from the 
        /// TypeDescriptor that is wrapped by this object. Derived classes should override 
        /// this method to customize its behavior.
        /// </remarks>
        /// <returns></returns>
        public virtual AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this.component);
        }

        /// <summary>
        /// Returns a collection of property descriptors for the object represented by this type descriptor filtered using the given attributes.
        /// </summary>
        /// <param name="attributes"></param>
        /// <returns></returns>
        /// <remarks>
        /// The base implementation of this method gets the PropertyDescriptorCollection from the 
        /// TypeDescriptor that is wrapped by this object, and calls the GetFilteredProperties method 
        /// and returns the result. This method should not be overridden by derived classes.
        /// </remarks>
        public virtual PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            // The collection is fetched with the caller's attributes and then filtered again by
            // ShouldIncludeProperty. Every returned entry is a surrogate bound to this adapter.
            return GetFilteredProperties(TypeDescriptor.GetProperties(this.component, attributes), attributes);
        }

        /// <summary>
        /// Returns a collection of property descriptors for the object represented by this type descriptor.
        /// </summary>
        /// <remarks>
        /// The base implementation of this method gets the PropertyDescriptorCollection from the 
        /// TypeDescriptor that is wrapped by this object, and calls the GetFilteredProperties method 
        /// and returns the result. This method should not be overridden by derived classes.
        /// </remarks>
        /// <returns></returns>
        public virtual PropertyDescriptorCollection GetProperties()
        {
            // The false argument asks TypeDescriptor for the component's properties without
            // excluding any. A null attribute filter is then passed to the filter step.
            return GetFilteredProperties(TypeDescriptor.GetProperties(this.component, false), null);
        }

        /// <summary>
        /// The output keeps the input order and contains only the properties accepted by
        /// ShouldIncludeProperty. An empty input gives an empty collection, never null.
        /// </summary>
        private PropertyDescriptorCollection GetFilteredProperties(PropertyDescriptorCollection properties, Attribute[] attributes)
        {
            ArrayList retvalProperties = new ArrayList();
            foreach (PropertyDescriptor prop in properties)
            {
                // Only properties accepted by ShouldIncludeProperty are included in the result.
                if (this.ShouldIncludeProperty(prop, attributes))
                {
                    // Get the original attributes
                    Attribute[] originalAttributes = this.GetPropertyAttributes(prop);

                    // Call the overridable method to give derived classes a chance to maniuplate the name of the property
                    string customDisplayName = this.GetCustomDisplayName(prop, originalAttributes);

                    // Now we create our custom property descriptor instance.
                    SurrogatePropertyDescriptor descr = new SurrogatePropertyDescriptor(prop.Name,
                        originalAttributes, prop, this, customDisplayName);
                    // And add it to the result collection.
                    retvalProperties.Add(descr);
                }
            }

            // Return the property descriptor collection containing SurrogatePropertyDescriptor instances
            return new PropertyDescriptorCollection((PropertyDescriptor[])retvalProperties.ToArray(typeof(PropertyDescriptor)));
        }

        /// <summary>
        /// Returns an editor of the specified type for this object.
        /// </summary>
        /// <param name="editorBaseType"></param>
        /// <returns></returns>
        /// <remarks>
        /// The base implementation of this method gets the editor from the TypeDescriptor that is wrapped 
        /// by this object. Derived classes should override 
        /// this method to customize its behavior.
        /// </remarks>
        public virtual object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this.component, editorBaseType);
        }

        /// <summary>
        /// Returns the default property for this object.
        /// </summary>
        /// <remarks>
        /// The base implementation of this method retrieves the default property from the 
        /// TypeDescriptor that is wrapped by this object. Derived classes should override 
        /// this method to customize its behavior.
        /// </remarks>
        /// <returns></returns>
        public virtual PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this.component);
        }

        /// <summary>
        /// Returns the default event for this object.
        /// </summary>
        /// <remarks>
        /// The base implementation of this method retrieves the default event from the 
        /// TypeDescriptor that is wrapped by this object. Derived classes should override 
        /// this method to customize its behavior.
        /// </remarks>
        /// <returns></returns>
        public virtual EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this.component);
        }

		/// <summary>
		/// Returns the class name of this object.
		/// </summary>
		/// <remarks>
		/// The base implementation of this method retrieves the class name from the 
		/// TypeDescriptor that is wrapped by this object. Derived classes should override 
		/// this method to customize its behavior.
		/// </remarks>
		/// <returns></returns>
		public virtual string GetClassName()
		{
			return TypeDescriptor.GetClassName(this.component);
		}

		/// <summary>
		/// Returns a hash code value for the object.
		/// </summary>
		/// <returns>
		/// A hash code value for the object.
		/// </returns>
		/// <remarks>
		/// The base implementation of this method simply delegates the request to the 
		/// object represented by this wrapper.
		/// </remarks>
		public override int GetHashCode()
		{
			// Hashes like the component, which agrees with Equals comparing components.
			return this.component.GetHashCode();
		}

		/// <summary>
		/// Determines whether two object instances are equal.
		/// </summary>
		/// <param name="obj"></param>
		/// <returns>True if the specified Object is equal to the current Object; otherwise, False.</returns>
		/// <remarks>
		/// The base implementation of this method simply compares the underlying component 
		/// and the type of the wrapper and returns a indication of equality if the component and 
		/// type match.
		/// </remarks>
		public override bool Equals(object obj)
		{
			CustomTypeDescriptorAdapter other = obj as CustomTypeDescriptorAdapter;

			// Components are compared by reference. Two adapters of different types over the same
			// component are not equal.
			return other != null && other.component == this.component && other.GetType() == this.GetType();
		}

		#region Protected Methods

		/// <summary>
		/// Gets a custom display name for the given property.
		/// </summary>
		/// <param name="propertyDescriptor"></param>
		/// <param name="attributes"></param>
		/// <returns>Returns null, unless a derived class overrides this method.</returns>
		protected virtual string GetCustomDisplayName(PropertyDescriptor propertyDescriptor, Attribute[] attributes)
		{
			return null;
		}

		/// <summary>
		/// Determines whether a descriptor is to be included in the list of PropertyDescriptors returned by 
		/// this object.
		/// </summary>
		/// <param name="propertyDescriptor"></param>
		/// <param name="attributes"></param>
		/// <returns></returns>
		/// <remarks>
		/// The base implementation of this method returns true. Derived classes should override 
		/// this method to customize its behavior.
		/// </remarks>
		protected virtual bool ShouldIncludeProperty(PropertyDescriptor propertyDescriptor, Attribute[] attributes)
		{
			return true;
		}

        /// <summary>
        /// Returns an array of attributes to be applied to the PropertyDescriptor created for the 
        /// original PropertyDescriptor instance. Derived classes should override this 
        /// method to customize the behavior of the property adapter.
        /// </summary>
        /// <param name="prop"></param>
        /// <returns></returns>
        /// <remarks>
        /// The base implementation of this method clones the existing attributes collection from the 
        /// original property descriptor and returns it. Derived classes should override 
        /// this method to customize its behavior.
        /// </remarks>
		protected virtual Attribute[] GetPropertyAttributes(PropertyDescriptor prop)
		{
			// A copy is returned, so derived classes can add to or change the array without
			// altering the original descriptor.
			Attribute[] attributes = new Attribute[prop.Attributes.Count];
			prop.Attributes.CopyTo(attributes, 0);
			return attributes;
		}

		/// <summary>
		/// Any value returned by the GetValue method in SurrogatePropertyDescriptor is 
		/// first sent through this WrapPropertyValue method. Derived classes can override 
		/// this method to modify the value.
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		protected virtual object WrapPropertyValue(object value)
		{
			return value;
		}
		#endregion
    }
}
