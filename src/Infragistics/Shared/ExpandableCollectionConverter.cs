using System;
using System.ComponentModel;
using System.Collections;
using System.Reflection;
using Infragistics.Shared;

namespace Infragistics.Shared
{
	/// <summary>
	/// Provides the ability to expand an IList with access to internal properties and methods, using a design-time user interface (UI).
	/// </summary>
	public class ExpandableCollectionConverter : System.ComponentModel.TypeConverter
	{
		/// <summary>
		/// Returns whether this object supports properties, using the specified context.
		/// </summary>
		/// <param name="context">An <see cref="ITypeDescriptorContext"/> that provides a format context. </param>
		/// <returns>True if the <see cref="GetProperties"/> method should be called to find the properties of this object.</returns>
		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			// always return true
			return true;
		}

		/// <summary>
		/// Gets a collection of properties for the type of array specified by the value parameter, using the specified context and attributes.
		/// </summary>
		/// <param name="context">An <see cref="ITypeDescriptorContext"/> that provides a format context.</param>
		/// <param name="value">An <see cref="Object"/> that specifies the type of array for which to get properties.</param>
		/// <param name="attributes">An <see cref="System.Attribute"/> array that describes the properties.</param>
		/// <returns>A <see cref="PropertyDescriptorCollection"/> with the properties that are exposed for this data type, or Null if there are no properties.</returns>
		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
		{
			PropertyDescriptorCollection props = null;
			
			// cast the value to a collection
			ICollection baseCollection =  value as ICollection;
			// A null value or an empty collection gives no child rows.
			if (baseCollection == null || baseCollection.Count == 0) 
				return null;	// no items, so dont do anything
			
			// create an able to hold the collection item pd's
			System.ComponentModel.PropertyDescriptor[] pdItemsCollection = new PropertyDescriptor[baseCollection.Count];				
			// get the enum of the item collection
			IEnumerator ie = baseCollection.GetEnumerator();
			// The enumerator is obtained even for IList values, but for those it is only checked
			// for null and never advanced.
			if (ie == null) 
			{
				return null;		// no enum, so dont do anything
			}
			
			// get count of items in collection
			int itemCount = baseCollection.Count;

			// An IList is read by index. Any other collection is walked with its enumerator.
			IList ilist = value as IList;
			if ( null != ilist )
			{
				for ( int i = 0; i < itemCount; i++ )
				{
					object item = ilist[i];

					// Null items leave a null slot in the descriptor array, and that slot is
					// dropped before the PropertyDescriptorCollection is built.
					if ( null != item )
					{
						string itemName = this.GetItemName( i, item, itemCount );
						pdItemsCollection[i] = new CollectionItemPropertyDescriptor( item, itemName, i );
					}
				}
			}
			else
			{
				// move thru ienum list
				int index = 0;
				while ( ie.MoveNext() )
				{	// set the item object
					// get the object
					object item = ie.Current;
					// If the object is null, then skip the item
					//
					if (item != null)
					{
						// create the collection name
						string itemName = this.GetItemName(index, item, itemCount);

						// add an entry to the propertydescriptor collection
						pdItemsCollection[index] =  new CollectionItemPropertyDescriptor(item, itemName, index);
					}
					
					// The index advances for null items too, so names and slots keep their
					// collection positions.
					index ++;
				}
			}

			// populate the propertydescriptor collection with the items collection
			props = new PropertyDescriptorCollection(Array.FindAll(pdItemsCollection, pd => null != pd));			
			return props;
		}
	
		#region Methods
		/// <summary>
		/// Returns the item name string for the specified item.
		/// </summary>
		/// <param name="index">Item index</param>
		/// <param name="item">Item itself</param>
		/// <param name="count">Collection count</param>
		/// <returns>A string to use as the name for the descriptor for this type.</returns>
		/// <remarks>
		/// <p class="body">Overriding this method will change the names of the collection items. The return value is typically the index and type of the item being displayed. For example, &quot;3 - GridBand&quot;.</p>
		/// </remarks>
		protected virtual string  GetItemName(int index, object item, int count)
		{
			// get the number of digits to pad
			int	padCount = count.ToString().Length;
			// Indexes are padded to the width of the count so that names sort in numeric order.
			// With a count of 12, index 3 becomes " 3 - TypeName".
			if (item == null)
				return string.Format("{0}", index.ToString().PadLeft(padCount, ' '));
			else
				return string.Format("{0} - {1}", index.ToString().PadLeft(padCount, ' '), item.GetType().Name);
		}
		#endregion Methods
	}

	/// <summary>
	/// Used for expanding a collection type property in the property browser.
	/// </summary>
	public class CollectionItemPropertyDescriptor : PropertyDescriptor
	{
		#region Private Members
		private object baseObject;
		private Type objType;
		private int	index;
		#endregion Private Members

		#region Constructor
		/// <summary>
		/// The item must not be null, because its type is read here.
		/// </summary>
		internal CollectionItemPropertyDescriptor(object baseObject, string name, int index) 
			: base (name, null)
		{
			this.baseObject = baseObject;
			// The type is captured once. The descriptor describes the item as it was when the grid
			// built its rows.
			this.objType = baseObject.GetType();
			this.index = index;
		}
		#endregion Constructor

		#region Properties
		/// <summary>
		/// Returns the category name for this descriptor.
		/// </summary>
		public override string Category
		{
			get	{ return SR.GetString("CollectionItemCategory"); }
		}

		/// <summary>
		/// Returns the type of the component this property is bound to.
		/// </summary>
		public override Type ComponentType
		{	get { return this.objType; }
		}
		
		/// <summary>
		/// Returns whether this property is read-only.
		/// </summary>
		public override bool IsReadOnly
		{
			// These rows are always read-only. SetValue ignores every value it is given.
			get { return true; }
		}
		
		/// <summary>
		/// Returns the type of this property
		/// </summary>
		public override Type PropertyType
		{
			get { return this.objType; }
		}

		/// <summary>
		/// Gets the index of the collection item in the collection.
		/// </summary>
		public int Index
		{
			get { return index; }
		}
		
		#endregion Properties

		#region Methods
		
		/// <summary>
		/// Returns whether resetting the specific component will change its value.
		/// </summary>
		/// <param name="component">The component whose value to check</param>
		/// <returns>Returns whether resetting the component changes its value char.</returns>
		public override bool CanResetValue(object component)
		{
			// if the object doesnt have a reset method return false
			if (this.objType.GetMethod("Reset") == null)
				return false;
			else
				return true;
		}

		/// <summary>
		/// Gets the current value of this property.
		/// </summary>
		/// <param name="component">The component whose value to check</param>
		/// <returns>The collection item represented by this descriptor.</returns>
		public override object GetValue(object component)
		{
			// The component argument is ignored. The descriptor always returns the item it was
			// built with.
			return this.baseObject;
		}

		/// <summary>
		/// Resets the specific component's value.
		/// </summary>
		/// <param name="component">The component whose value to reset</param>
		public override void ResetValue(object component)
		{
			// Only a public Reset method with no parameters is invoked. Any other Reset method is
			// found but skipped.
			MethodInfo info = this.objType.GetMethod("Reset");
			// if the object doesnt have a reset method return
			if (info == null)
				return;

			// get the parms of the reset method
			ParameterInfo[] infoParam = info.GetParameters();
			// if the method takes no params
			if (infoParam ==null || infoParam.Length == 0)  
				// invoke the reset method
				info.Invoke(this.baseObject, null);
		}

		/// <summary>
		/// Sets the current value of this property.
		/// </summary>
		/// <param name="component">The component whose value to set</param>
		/// <param name="value">The number</param>
		public override void SetValue(object component, object value)
		{
			// do nothing, just exit
			return;
		}

		/// <summary>
		/// Determines whether a particular property value is serializable using a persistence format specified by the given component.
		/// </summary>
		/// <param name="component">The component whose value to check</param>
		/// <returns>True if the component's value is serializable, otherwise returns false.</returns>
		public override bool ShouldSerializeValue(object component)
		{
			// check if there is a ShouldSerialize method
			MethodInfo info = this.objType.GetMethod("ShouldSerialize", 
				BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
			
			// if there is no ShouldSerialize method then return true
			if (info == null)
				return true;

			// get the params of the method
			ParameterInfo[] paramInfo = info.GetParameters();

			// if this method appears to have no params
			if (paramInfo == null || paramInfo.Length == 0) 
			if (info.ReturnType == typeof(bool)) 
				return (bool)info.Invoke(this.baseObject, null);

			// by default return true
			return true;
		}
		#endregion Methods		
	}
}
