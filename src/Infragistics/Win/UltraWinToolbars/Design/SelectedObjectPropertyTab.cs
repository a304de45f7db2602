/*
 * Supplies a property-grid tab that, when given a toolbars manager, shows the properties of the
 * object selected in the manager's customize dialog instead of the manager's own. GetProperties
 * and GetDefaultProperty find that selected object and wrap each of its descriptors in a
 * SurrogatePropertyDescriptor. The grid keeps passing the manager as the component, and the
 * surrogate maps it back to the current selection on every get, set, reset and change
 * subscription. Editors and converters from those descriptors are wrapped too, and they pass along
 * a SurrogateTypeDescriptorContext whose Instance and PropertyDescriptor are the selected object
 * and the unwrapped descriptor. Other components use their own converter or TypeDescriptor, and
 * controls get a null collection from this tab.
 */
namespace Infragistics.Win.UltraWinToolbars.Design
{
	#region Using directives

	using System;
	using System.IO;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms.Design;
	using Infragistics.Shared;
	using System.Drawing.Design;
	using System.Collections.Generic;

	#endregion // Using directives


    #region SelectedObjectPropertyTab Class
	//  Class: SelectedObjectPropertyTab
    //  ---------------------------------------------------------
    //  
	//	Used when the Properties Tab of the Customize Dialog is
	//	selected.
	//

	internal class SelectedObjectPropertyTab : System.Windows.Forms.Design.PropertyTab
    {
        /// <summary>
        /// Icon for the tab, loaded once in the constructor and released in Dispose; the Bitmap
        /// property returns this field, so it reads null after disposal.
        /// </summary>
        private Bitmap bitmap;

		/// <summary>
		/// Constructor
		/// </summary>
        public SelectedObjectPropertyTab()
        {
            // Reads a PNG embedded in the assembly that defines UltraToolbarsManager, with the
            // resource name scoped by that type's namespace and built from its type name. The
            // stream is left open, because an Image created by FromStream needs its stream for as
            // long as the image is used.
            Stream stream = typeof(UltraToolbarsManager).Module.Assembly.GetManifestResourceStream(typeof(UltraToolbarsManager), "ToolboxBitmaps.CLR2." + typeof(UltraToolbarsManager).Name + ".png"); 
            // The 'as' cast gives null if the decoded image is not a Bitmap, which leaves the tab
            // without an icon rather than failing.
            bitmap = Image.FromStream(stream) as Bitmap; 
        }

        protected override void Dispose(bool disposing)
        {
            // The bitmap is released only on a managed dispose, and setting the field to null
            // makes a second call do nothing.
            if (disposing && (bitmap != null))
            {
                bitmap.Dispose(); 
                bitmap = null; 
            } // End if

            base.Dispose(disposing); 
        } // Dispose(bool)

        public override Bitmap Bitmap
        {
            get
            {
                return bitmap;
            }
        }

        public override string TabName
        {
            get
            {
                return SR.GetString("CustomizeDlgSelectObjectPropertyTab");
            }
        }

        #region GetProperties
        /// <summary>
        /// Forwards to the context overload with a null context, so the manager is then taken from
        /// the component argument itself.
        /// </summary>
        public override PropertyDescriptorCollection GetProperties(object component, Attribute[] attributes)
        {
            return this.GetProperties(null, component, attributes); 
        }

        /// <summary>
        /// For a non-manager this returns null if it is a control, and otherwise that component's
        /// own properties. For a manager it returns wrapped copies of the selected object's
        /// properties, or null when the manager is not customizing, has no dialog or the dialog has
        /// no selection.
        /// </summary>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object component, Attribute[] attributes)
        {
            UltraToolbarsManager manager = null; 

            TypeConverter converter; 

            if (!(component is UltraToolbarsManager))
            {
                if (component is System.Windows.Forms.Control)
                    return null; 

                // Use the object's TypeConverter to retrieve the props.
                converter = TypeDescriptor.GetConverter(component);

                // Falls back to plain TypeDescriptor lookup when no converter is found for the
                // component.
                if (converter != null)
                    return converter.GetProperties(context, component, attributes);
                else
                    return TypeDescriptor.GetProperties(component, attributes);
            } // End if

            // With a context, the manager is read from context.Instance rather than from the
            // component. If that instance is not a manager, manager is null, GetSelectedObject
            // returns null and the method returns null.
            manager = (context != null ? context.Instance : component) as UltraToolbarsManager;
            object selectedObject = GetSelectedObject(manager);

            if (selectedObject == null)
                return null;

            // Create a surrogate for the props.
            converter = TypeDescriptor.GetConverter(selectedObject);
            // A null context is passed, so the converter sees only the selected object. The base
            // TypeConverter returns null from GetProperties, which the fallback below covers.
            PropertyDescriptorCollection oldProps = converter.GetProperties(null, selectedObject, attributes); 
            if (oldProps == null)
                oldProps = TypeDescriptor.GetProperties(selectedObject, attributes);

            List<PropertyDescriptor> newProps = new List<PropertyDescriptor>(); 

            // Use SurrogatePropertyDescriptor in place of PropertyDescriptor
            // in order to override GetValue, SetValue, and ResetValue.
            foreach (PropertyDescriptor oldProp in oldProps)
            {
                // The original's attributes are copied into an array so that the surrogate carries
                // the same attributes as the descriptor it wraps.
                AttributeCollection attrs = oldProp.Attributes; 

                Attribute[] attrArray = new Attribute[attrs.Count]; 
                attrs.CopyTo(attrArray, 0); 

                // The surrogate keeps the original descriptor and its name; the grid later calls
                // it with the manager, and it redirects each call to whatever is selected then.
                SurrogatePropertyDescriptor newProp = new SurrogatePropertyDescriptor(oldProp, attrArray);
                newProps.Add(newProp); 
            } // End foreach

            PropertyDescriptor[] propArray = newProps.ToArray(); 

            PropertyDescriptorCollection newPropsCollection = new PropertyDescriptorCollection(propArray);

            return newPropsCollection;
        }

        /// <summary>
        /// Does the same redirection as GetProperties, but only when the component itself is the
        /// manager, since there is no context to read it from. Other components get the base tab's
        /// default property.
        /// </summary>
        public override PropertyDescriptor GetDefaultProperty(object component)
        {
            UltraToolbarsManager manager = component as UltraToolbarsManager;

            if (manager != null)
            {
                object selectedObject = GetSelectedObject(manager); 

                if (selectedObject == null)
                    return null; 

                PropertyDescriptor oldProp = TypeDescriptor.GetDefaultProperty(selectedObject); 

                if (oldProp == null) 
                    return null; 

                // Create a surrogate for the default prop.
                return new SurrogatePropertyDescriptor(oldProp, new Attribute[0]);
            } // End if

            return base.GetDefaultProperty(component);
        }
        #endregion // GetProperties
        #region GetSelectedObject
        /// <summary>
        /// A selection exists only while the manager is customizing and has a dialog; otherwise
        /// this returns null. Unlike the descriptor's own lookup, it does not fall back to the
        /// dialog being exited.
        /// </summary>
        private static object GetSelectedObject(UltraToolbarsManager manager)
        {
            if (manager != null && manager.Customizing && manager.CustomizeDialog != null)
                return manager.CustomizeDialog.SelectedObject;

            return null;
        }
        #endregion // GetSelectedObject
        #region Inner Classes
        #region SurrogatePropertyDescriptor Class
        /// <summary>
        /// Stands in for one property of the selected object. Each value operation first maps the
        /// component it is given, normally the manager, to the current selection and then forwards
        /// to the wrapped descriptor, while type and name members forward unchanged.
        /// </summary>
        private class SurrogatePropertyDescriptor : PropertyDescriptor
        {
            private PropertyDescriptor baseDescriptor;

            /// <summary>
            /// The base constructor gets the wrapped descriptor's name and the caller's array, so
            /// this surrogate's Attributes come from that array, not from baseDescriptor.
            /// </summary>
            internal SurrogatePropertyDescriptor(PropertyDescriptor baseDescriptor, Attribute[] attributes)
                : base(baseDescriptor.Name, attributes)
            {
                this.baseDescriptor = baseDescriptor;
            }

            public override bool CanResetValue(Object component)
            {
                // When no selection can be found, the wrapped descriptor is called with a null
                // component.
                return this.baseDescriptor.CanResetValue(GetSelectedObject(component));
            }

            public override Type ComponentType
            {
                get
                {
                    return this.baseDescriptor.ComponentType;
                }
            }

            public override object GetValue(Object component)
            {
                // The value is read from the object selected at the time of the call, not from the
                // one that was selected when GetProperties built this surrogate.
                return this.baseDescriptor.GetValue(GetSelectedObject(component));
            }

            public override bool IsReadOnly
            {
                get
                {
                    return this.baseDescriptor.IsReadOnly;
                }
            }

            public override Type PropertyType
            {
                get
                {
                    return this.baseDescriptor.PropertyType;
                }
            }

            public override void ResetValue(Object component)
            {
                this.baseDescriptor.ResetValue(GetSelectedObject(component));
            }

            public override void SetValue(Object component, Object value)
            {
                // Writes go to the current selection, so a selection change between building the
                // grid and editing a value sends the write to the newly selected object.
                this.baseDescriptor.SetValue(GetSelectedObject(component), value);
            }

            public override bool ShouldSerializeValue(object component)
            {
                object selectedObject = GetSelectedObject(component); 

                // With nothing selected there is nothing to serialize, so this reports false
                // instead of forwarding a null component.
                if (selectedObject == null) 
                    return false; 

                return baseDescriptor.ShouldSerializeValue(selectedObject);
            }

            public override void AddValueChanged(Object component, EventHandler handler)
            {
                // The handler is attached to the object selected at the time of the call.
                // RemoveValueChanged detaches from whatever is selected when it runs, so the same
                // object must still be selected for the handler to come off it.
                baseDescriptor.AddValueChanged(GetSelectedObject(component), handler);
            } // AddValueChanged(object, EventHandler)

            public override void RemoveValueChanged(Object component, EventHandler handler)
            {
                baseDescriptor.RemoveValueChanged(GetSelectedObject(component), handler);
            } // RemoveValueChanged(object, EventHandler)

            public override PropertyDescriptorCollection GetChildProperties(Object instance, Attribute[] filter)
            {
                // Child properties are resolved against the selection, so expandable values show
                // the selected object's nested properties.
                return this.baseDescriptor.GetChildProperties(GetSelectedObject(instance), filter);
            }

            public override object GetEditor(Type editorBaseType)
            {
                // Only UITypeEditor instances are wrapped, so that they receive the surrogate
                // context; null and other editor kinds are returned unchanged.
                object editor = this.baseDescriptor.GetEditor(editorBaseType);

                if (editor is UITypeEditor)
                    return new SurrogateUITypeEditor(editor as UITypeEditor);
                
                return editor;
            } // GetEditor(Type)
        
            public override TypeConverter Converter
            {
                get
                {
                    // Every access builds a new wrapper around the wrapped descriptor's converter.
                    return new SurrogateTypeConverter(this.baseDescriptor.Converter); 
                }
            }

            public override string ToString()
            {
                return this.baseDescriptor.ToString();
            }

            public override string DisplayName
            {
                get
                {
                    return this.baseDescriptor.DisplayName;
                }
            }

            /// <summary>
            /// Lets SurrogateTypeDescriptorContext unwrap a surrogate, so that editors and
            /// converters see the selected object's real descriptor.
            /// </summary>
            internal PropertyDescriptor OriginalDescriptor
            {
                get
                {
                    return this.baseDescriptor; 
                }
            } // OriginalDescriptor

            /// <summary>
            /// Maps a manager to its active dialog's selection. When the manager is not
            /// customizing, this falls back to CustomizeDialogBeingExited. Any other component, or
            /// a manager with neither dialog, gives null.
            /// </summary>
            private static Object GetSelectedObject(Object component)
            {
                UltraToolbarsManager ultraContext = component as UltraToolbarsManager;

                if (ultraContext != null)
                {
                    if (ultraContext.Customizing && ultraContext.CustomizeDialog != null)
                        return ultraContext.CustomizeDialog.SelectedObject;
                    else if (ultraContext.CustomizeDialogBeingExited != null)
                        return ultraContext.CustomizeDialogBeingExited.SelectedObject;
                } // End if

                return null;
            }
        }
		#endregion // SurrogatePropertyDescriptor Class
		#region SurrogateTypeDescriptorContext Class
		/// <summary>
		/// Context handed to wrapped editors and converters. It forwards change notifications,
		/// Container and GetService to the grid's context, but reports the selected object as
		/// Instance and the unwrapped descriptor as PropertyDescriptor. A null original context is
		/// handled by every member.
		/// </summary>
		private class SurrogateTypeDescriptorContext : System.ComponentModel.ITypeDescriptorContext
		{
			private ITypeDescriptorContext original; 

			internal SurrogateTypeDescriptorContext(ITypeDescriptorContext context)
			{
				this.original = context;
			}

			#region ITypeDescriptorContext Members

			public void OnComponentChanged()
			{
				if (original != null)
				{
					original.OnComponentChanged(); 
				} // End if                
			}

			public bool OnComponentChanging()
			{
				if (original != null)
				{
					return original.OnComponentChanging(); 
				} // End if

				// Without an original context, the change is reported as not allowed.
				return false; 
			}

			public IContainer Container
			{ 
				get
				{
					if (original == null)
					{
						return null; 
					} // End if

					return original.Container; 
				}
			}

			public object Instance
			{
				get
				{
					return GetActualInstance();
				}
			}

			public PropertyDescriptor PropertyDescriptor
			{
				get
				{
					if (original == null)
					{
						return null; 
					} // End if

					PropertyDescriptor prop = original.PropertyDescriptor; 

					// A context created for a surrogate property reports the original descriptor
					// instead of the surrogate.
					SurrogatePropertyDescriptor surrogateProp = prop as SurrogatePropertyDescriptor;
					if (surrogateProp != null)
					{
						return surrogateProp.OriginalDescriptor; 
					} // End if

					return prop; 
				}
			}

			#endregion

			#region IServiceProvider Members

			public object GetService(Type serviceType)
			{
				if (original == null)
				{
					return null; 
				} // End if

				return original.GetService(serviceType); 
			}

			#endregion

			/// <summary>
			/// If the original instance is a manager that is customizing with a dialog, this
			/// returns that dialog's selection. Any other instance is returned unchanged, and a
			/// missing original context gives null.
			/// </summary>
			private Object GetActualInstance()
			{
				if (original != null)
				{
					UltraToolbarsManager ultraContext = original.Instance as UltraToolbarsManager;

					if (ultraContext != null)
					{
						if (ultraContext.Customizing && ultraContext.CustomizeDialog != null)
							return ultraContext.CustomizeDialog.SelectedObject; 
					} // End if

					return original.Instance;
				} // End if

				return null; 
			}
		}
		#endregion // SurrogateTypeDescriptorContext Class
		#region SurrogateUITypeEditor
		/// <summary>
		/// Forwards each overridden editor call to the original editor, putting a
		/// SurrogateTypeDescriptorContext in place of the context it was given.
		/// </summary>
		internal class SurrogateUITypeEditor : UITypeEditor
		{
			UITypeEditor originalTypeEditor;

			internal SurrogateUITypeEditor(UITypeEditor originalTypeEditor)
			{
				this.originalTypeEditor = originalTypeEditor;
			}

			#region GetActualContext

			/// <summary>
			/// A new wrapper is created on every call, even for a null context, which the wrapper
			/// handles.
			/// </summary>
			internal static ITypeDescriptorContext GetActualContext(ITypeDescriptorContext context)
			{
				return new SurrogateTypeDescriptorContext(context);
			}

			#endregion // GetActualContext

			#region Base Overrides

			#region EditValue
			public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
			{
				return this.originalTypeEditor.EditValue(GetActualContext(context), provider, value);
			} 
			#endregion // EditValue

			#region GetEditStyle
			public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
			{
				return this.originalTypeEditor.GetEditStyle(GetActualContext(context));
			}
			#endregion // GetEditStyle

			#region GetPaintValueSupported
			public override bool GetPaintValueSupported(ITypeDescriptorContext context)
			{
				return this.originalTypeEditor.GetPaintValueSupported(GetActualContext(context));
			} 
			#endregion // GetPaintValueSupported

			#region PaintValue
			public override void PaintValue(PaintValueEventArgs e)
			{
				// The context travels inside PaintValueEventArgs, so new arguments are built with
				// the surrogate context and the same value, graphics and bounds.
				PaintValueEventArgs newArgs = new PaintValueEventArgs(GetActualContext(e.Context), e.Value, e.Graphics, e.Bounds); 
				this.originalTypeEditor.PaintValue(newArgs);
			} 
			#endregion // PaintValue

			#endregion // Base Overrides
		}
		#endregion // SurrogateUITypeEditor
		#region SurrogateTypeConverter Class
		/// <summary>
		/// Follows the same rule as SurrogateUITypeEditor: each overridden member forwards to the
		/// original converter with a surrogate context, and the other arguments pass through
		/// unchanged.
		/// </summary>
		internal class SurrogateTypeConverter : System.ComponentModel.TypeConverter
		{
			private TypeConverter original;

			internal SurrogateTypeConverter(TypeConverter original)
			{
				this.original = original; 
			}

			#region TypeConverter Members

			public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
			{
				return this.original.CanConvertFrom(GetActualContext(context), sourceType); 
			}

			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
			{
				return this.original.CanConvertTo(GetActualContext(context), destinationType);
			}

			public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
			{
				return this.original.ConvertFrom(GetActualContext(context), culture, value); 
			}

			public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
			{
				return this.original.ConvertTo(GetActualContext(context), culture, value, destinationType); 
			}

			public override object CreateInstance(ITypeDescriptorContext context, System.Collections.IDictionary propertyValues)
			{
				return this.original.CreateInstance(GetActualContext(context), propertyValues); 
			}

			public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
			{
				return this.original.GetCreateInstanceSupported(GetActualContext(context)); 
			}

			public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
			{
				return this.original.GetProperties(GetActualContext(context), value, attributes);
			}

			public override bool GetPropertiesSupported(ITypeDescriptorContext context)
			{
				return this.original.GetPropertiesSupported(GetActualContext(context));
			}

			public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				return this.original.GetStandardValues(GetActualContext(context));
			}

			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
			{
				return this.original.GetStandardValuesExclusive(GetActualContext(context));
			}

			public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				return this.original.GetStandardValuesSupported(GetActualContext(context));
			}

			public override bool IsValid(ITypeDescriptorContext context, object value)
			{
				return this.original.IsValid(GetActualContext(context), value);
			}

			#endregion

			/// <summary>
			/// A new wrapper is created on each call, so every converter call gets a fresh context
			/// that reads the current selection.
			/// </summary>
			internal static ITypeDescriptorContext GetActualContext(ITypeDescriptorContext context)
			{
				return new SurrogateTypeDescriptorContext(context); 
			}
		}
		#endregion // SurrogateTypeConverter Class
		#endregion // Inner Classes
	}
	#endregion // SelectedObjectPropertyTab Class
}
