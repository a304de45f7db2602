/*
 * Abstract base for settings that belong to one style set and are identified by a key fixed at
 * construction. It implements ICustomTypeDescriptor so that designers and property grids see only
 * the properties a subclass accepts through ShouldIncludeProperty. Every other descriptor query is
 * passed to TypeDescriptor with noCustomTypeDesc set to true, so the answers come from the type's
 * own metadata instead of calling back into this interface.
 */
using System;
using Infragistics.Shared;
using System.ComponentModel;
using System.Collections.Generic;

namespace Infragistics.Win.AppStyling.Runtime
{
    /// <summary>
    /// Base class for any settings object that is keyed off of a specific value.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public abstract class KeyedStyleSettingsBase : KeyedSubObjectBase, ICustomTypeDescriptor
    {
        #region Member Variables
        private StyleSetSettings owner;
        #endregion Member Variables

        #region Constructor
        /// <summary>
        /// The constructor is internal, so instances can only be created inside this assembly; the
        /// key goes to the base class and the owner is stored unchanged.
        /// </summary>
        internal KeyedStyleSettingsBase(StyleSetSettings owner, String key)
            : base(key)
        {
            this.owner = owner;
        }
        #endregion Constructor

        #region Base Class Overrides

        #region Key
        /// <summary>
        /// Returns or sets the key of this instance.
        /// </summary>
        [ReadOnly(true)]
        public override String Key
        {
            get { return base.Key; }
            // The setter always throws, so the key stays as passed to the constructor;
            // ReadOnly(true) keeps property grids from offering to edit it.
            set { throw new NotSupportedException(); }
        }
        #endregion Key

        #region Tag

        /// <summary>
        /// Hides Tag from property browsers and IntelliSense; reading and writing behave the same
        /// as in the base class.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override object Tag
        {
            get { return base.Tag; }
            set { base.Tag = value; }
        }
        #endregion Tag

        #region ToString

        /// <summary>
        /// Returns the string representation for this instance.
        /// </summary>
        /// <returns>Returns the string representation for this instance.</returns>
        public override String ToString() { return this.Key; }
        #endregion ToString

        #endregion Base Class Overrides

        #region Properties

        #region Owner

		/// <summary>
		/// Returns the <see cref="StyleSetSettings"/> containing this instance.
		/// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public StyleSetSettings Owner
		{
			get { return this.owner; }
		}
        #endregion Owner

        #endregion Properties

        #region Methods

        /// <summary>
        /// Builds a new collection with only the descriptors that ShouldIncludeProperty accepts, in
        /// their original order; an empty input gives an empty collection.
        /// </summary>
        private PropertyDescriptorCollection GetFilteredProperties(PropertyDescriptorCollection properties, Attribute[] attributes)
        {
            List<PropertyDescriptor> filteredProperties = new List<PropertyDescriptor>();

            foreach (PropertyDescriptor pd in properties)
            {
                if (this.ShouldIncludeProperty(pd, attributes))
                {
                    Attribute[] attribs = new Attribute[pd.Attributes.Count];
                    pd.Attributes.CopyTo(attribs, 0);

                    filteredProperties.Add(pd);
                }
            }

            return new PropertyDescriptorCollection(filteredProperties.ToArray());
        }

        /// <summary>
        /// Subclasses override this to hide properties. The default keeps all of them. The
        /// attributes argument is null when the parameterless GetProperties is the caller.
        /// </summary>
        internal virtual Boolean ShouldIncludeProperty(PropertyDescriptor propertyDescriptor, Attribute[] attributes)
        {
            return true;
        }

        #endregion Methods

        #region ICustomTypeDescriptor

        TypeConverter ICustomTypeDescriptor.GetConverter()
        {
            // Passing true as noCustomTypeDesc stops TypeDescriptor from calling this
            // ICustomTypeDescriptor again, which would otherwise recurse without end.
            return TypeDescriptor.GetConverter(this, true);
        }

        EventDescriptorCollection ICustomTypeDescriptor.GetEvents(System.Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        EventDescriptorCollection ICustomTypeDescriptor.GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        String ICustomTypeDescriptor.GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        Object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd)
        {
            // This instance owns every descriptor, so editors read and write values directly on
            // it.
            return this;
        }

        AttributeCollection ICustomTypeDescriptor.GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(System.Attribute[] attributes)
        {
            // TypeDescriptor applies the attribute filter first, and GetFilteredProperties then
            // removes whatever ShouldIncludeProperty rejects.
            return this.GetFilteredProperties(TypeDescriptor.GetProperties(this, attributes, true), attributes);
        }

        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
        {
            // With no attribute filter, only ShouldIncludeProperty decides which properties are
            // returned, and it receives null for attributes.
            return this.GetFilteredProperties(TypeDescriptor.GetProperties(this, true), null);
        }

        Object ICustomTypeDescriptor.GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        EventDescriptor ICustomTypeDescriptor.GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        String ICustomTypeDescriptor.GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }
        #endregion ICustomTypeDescriptor
    }
}
