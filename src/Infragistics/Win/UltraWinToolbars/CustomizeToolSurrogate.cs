using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// An surrogate object for a tool that causes the object to have a display name like "New Web Page" instead of 
	/// "NewHTMLPageTool1". This object is used in the PropertyGrid of the Customize dialog of the UltraToolbarsManager. 
	/// </summary>
	[System.ComponentModel.TypeConverter(typeof(CustomizeToolSurrogateConverter))]
	internal class CustomizeToolSurrogate
	{
		#region Instance Variables

		private ToolBase tool;

		#endregion // Instance Variables
		
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="CustomizeToolSurrogate"/>.
		/// </summary>
		/// <param name="tool"></param>
		public CustomizeToolSurrogate(ToolBase tool)
		{
			this.tool = tool;
		}

		#endregion // Constructor

		#region Internal Methods

		internal ToolBase Tool { get { return this.tool; } }

		#endregion // Internal Methods
	}

    /// <summary>
    /// A TypeConverter for the CustomizeToolSurrogate object which allows us to customize
    /// the appearance of the PropertyGrid in the Customize dialog of the UltraToolbarsManager.
    /// This converter results in the surrogate object having a display name of something like
    /// "New Web Page" instead of "NewHTMLPageTool1". It also result in the Tool.Key, Tooltag,
    /// InstanceProps, and SharedProp properties being hidden.
    /// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public sealed class CustomizeToolSurrogateConverter : System.ComponentModel.TypeConverter
    {
        /// <summary>
        /// Initializes a new instance of the TypeConverter class.
        /// </summary>
        public CustomizeToolSurrogateConverter() { }

        /// <summary>
        /// Indicates whether or not this object supports properties.
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override bool GetPropertiesSupported(System.ComponentModel.ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Returns a collection of properties (i.e. PropertyDescriptors) to show in the PropertyGrid.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="value"></param>
        /// <param name="attributes"></param>
        /// <returns></returns>
        public override System.ComponentModel.PropertyDescriptorCollection GetProperties(System.ComponentModel.ITypeDescriptorContext context, object value, System.Attribute[] attributes)
        {
            System.ComponentModel.PropertyDescriptorCollection pdc = null;

            CustomizeToolSurrogate customizeToolSurrogate = value as CustomizeToolSurrogate;
            // A value that is not a surrogate yields a null collection, not an empty one.
            if (customizeToolSurrogate != null)
            {
				
                // count properties
				
                System.ComponentModel.PropertyDescriptorCollection toolPropertyDescriptors = System.ComponentModel.TypeDescriptor.GetProperties(customizeToolSurrogate.Tool);
                // Two passes are made: the first counts the kept properties so the array can be
                // sized exactly, and the second fills it. Both passes must use the same filter, or
                // the array will have empty slots or overflow.
                int count = 0;
                foreach (System.ComponentModel.PropertyDescriptor pd in toolPropertyDescriptors)
                {
                    if (ExcludeProperty(pd) == false)
                        ++count;
                }

                // populate array of properties
                System.ComponentModel.PropertyDescriptor[] propDescs = new System.ComponentModel.PropertyDescriptor[count];
                int i = 0;
                foreach (System.ComponentModel.PropertyDescriptor pd in toolPropertyDescriptors)
                {
                    if (ExcludeProperty(pd) == false)
                    {
                        // Each wrapped descriptor is bound to the tool itself, so the grid edits
                        // the tool even though the object it holds is the surrogate.
                        propDescs[i++] = new CustomizeToolSurrogatePropertyDescriptor(pd, pd.DisplayName, customizeToolSurrogate.Tool);
                    }
                }
                
                // build property descriptor collection
                pdc = new System.ComponentModel.PropertyDescriptorCollection(propDescs);
            }

            return pdc;
        }

        /// <summary>
        /// Determines if a property should be excluded from the property descriptor collection.
        /// </summary>
        /// <param name="propDescriptor"></param>
        /// <returns></returns>
        private static bool ExcludeProperty(System.ComponentModel.PropertyDescriptor propDescriptor)
        {
            // Non-browsable properties are dropped along with the four named ones; the match is on
            // DisplayName and is case-sensitive.
            if (propDescriptor.IsBrowsable == false)
                return true;

            string propName = propDescriptor.DisplayName;
            if (propName == "InstanceProps" || propName == "Key" || propName == "SharedProps" || propName == "Tag")
                return true;

            return false;
        }
    }

    /// <summary>
    /// A PropertyDescriptor for the CustomizeToolSurrogate object which allows us to customize
    /// the appearance of the PropertyGrid in the Customize dialog of the UltraToolbarsManager.
    /// This PropertyDescriptor results in the surrogate object having a display name of something like
    /// "New Web Page" instead of "NewHTMLPageTool1".
    /// </summary>
    internal class CustomizeToolSurrogatePropertyDescriptor : System.ComponentModel.PropertyDescriptor
    {
        System.ComponentModel.PropertyDescriptor underlyingDescriptor;
        ToolBase tool;

        /// <summary>
        /// The display name becomes the descriptor's Name, and no attributes are passed to the
        /// base; Attributes is forwarded from the underlying descriptor instead.
        /// </summary>
        public CustomizeToolSurrogatePropertyDescriptor(System.ComponentModel.PropertyDescriptor underlyingDescriptor, string name, ToolBase tool) : base(name, null)
        {
            this.underlyingDescriptor = underlyingDescriptor;
            this.tool = tool;
        }

        public override string Category { get { return this.underlyingDescriptor.Category; } }
        public override Type ComponentType { get { return this.underlyingDescriptor.ComponentType; } }
        public override bool IsReadOnly { get { return this.underlyingDescriptor.IsReadOnly; } }
        public override Type PropertyType { get { return this.underlyingDescriptor.PropertyType; } }
        public override System.ComponentModel.TypeConverter Converter { get { return this.underlyingDescriptor.Converter; } }
        public override System.ComponentModel.AttributeCollection Attributes { get { return this.underlyingDescriptor.Attributes; } }
    
        /// <summary>
        /// The component argument is ignored in every call; all reads and writes go to the tool
        /// that was captured at construction.
        /// </summary>
        public override bool CanResetValue(object component) { return this.underlyingDescriptor.CanResetValue(this.tool); }
        public override object GetValue(object component) { return this.underlyingDescriptor.GetValue(this.tool); }
        public override void ResetValue(object component) { this.underlyingDescriptor.ResetValue(this.tool); }
        public override void SetValue(object component, object value) { this.underlyingDescriptor.SetValue(this.tool, value); }
        public override bool ShouldSerializeValue(object component) { return this.underlyingDescriptor.ShouldSerializeValue(this.tool); }
    }
}
